/*
 * Declares one bool query for a keyAgru and byte keyAaus pair.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IArtikelBebuchtErmittler
    {
        bool GibtEsBuchungenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
