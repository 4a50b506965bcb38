/*
 * Result of an IAusfuehrerWePreisAenderung call, holding its FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    public class BuchungsergebnisWePreisAenderung
    {
        public FehlerObjekt Buchungsfehler { get; set; }
    }
}
