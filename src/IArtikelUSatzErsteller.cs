/*
 * Initialisiere takes an IDbZugriff, and ErstelleUSatzFuer takes article keys plus a memo and
 * returns a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IArtikelUSatzErsteller
    {
        void Initialisiere(IDbZugriff dbZugriff);
        FehlerObjekt ErstelleUSatzFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus, string memo);
    }
}
