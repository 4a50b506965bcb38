/*
 * Settable implementation of IBuchungsparameterDispoAenderung for an IAusfuehrerDispoAenderung.
 * Nothing here creates Positionen, so it stays null until the caller assigns a list.
 */
using System.Collections.Generic;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    public class BuchungsparameterDispoAenderung : IBuchungsparameterDispoAenderung
    {
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public int BestNr { get; set; }
        public int LfdNr { get; set; }
        public string Waehrung { get; set; }
        public IList<BuchungsparameterDispoAenderungPosition> Positionen { get; set; }
    }
}
