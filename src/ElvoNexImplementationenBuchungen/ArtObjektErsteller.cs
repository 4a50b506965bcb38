/*
 * Builds an ART from a data record by copying every column, keyed by name, through the
 * IAbfragenAusfuehrer stored by Initialisiere, which must run before ErstelleAus.
 */
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Buchungen
{
    /// <summary>
    /// Takes every column of a row into an ART object.
    /// </summary>
    public class ArtObjektErsteller : IArtObjektErsteller
    {
        private IAbfragenAusfuehrer _Abfragen;

        public void Initialisiere(IAbfragenAusfuehrer abfragen)
        {
            _Abfragen = abfragen;
        }

        public ART ErstelleAus(IDataRecord datensatz)
        {
            var art = new ART();
            // Werte ignores case, so a later column whose name differs only in case overwrites the
            // earlier value.
            for (int i = 0; i < datensatz.FieldCount; i++)
                art.Werte[datensatz.GetName(i)] = _Abfragen.ErmittleWert<object>(datensatz, datensatz.GetName(i));
            return art;
        }
    }
}
