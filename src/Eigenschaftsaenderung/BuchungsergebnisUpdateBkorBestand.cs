/*
 * Holds the FehlerObjekt that AusfuehrerSwrUpdateBkorBestand.Execute gets back from its procedure
 * call.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    public class BuchungsergebnisUpdateBkorBestand
    {
        public FehlerObjekt Buchungsfehler { get; set; }
    }
}
