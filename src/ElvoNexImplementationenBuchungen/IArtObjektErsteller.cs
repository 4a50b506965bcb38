/*
 * Contract for building an ART from a data record after Initialisiere.
 */
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Buchungen
{
    public interface IArtObjektErsteller
    {
        void Initialisiere(IAbfragenAusfuehrer abfragen);

        ART ErstelleAus(IDataRecord datensatz);
    }
}
