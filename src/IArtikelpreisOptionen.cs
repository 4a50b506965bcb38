/*
 * Receives an IDbZugriff and answers per ServerParameter whether reduced prices may be reduced
 * further.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IArtikelpreisOptionen
    {
        void InitialisiereArtikelpreisOptionen(IDbZugriff dbZugriff);
        bool KoennenReduziertePreiseWeiterReduziertWerden(ServerParameter serverParameter);
    }
}
