/*
 * Result of an IAusfuehrerDispoAenderung call, holding its FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    public class BuchungsergebnisDispoAenderung
    {
        public FehlerObjekt Buchungsfehler { get; set; }
    }
}
