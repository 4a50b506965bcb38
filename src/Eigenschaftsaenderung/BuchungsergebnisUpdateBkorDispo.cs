/*
 * Holds the FehlerObjekt that AusfuehrerSwrUpdateBkorDispo.Execute gets back from its procedure
 * call.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    public class BuchungsergebnisUpdateBkorDispo
    {
        public FehlerObjekt Buchungsfehler { get; set; }
    }
}
