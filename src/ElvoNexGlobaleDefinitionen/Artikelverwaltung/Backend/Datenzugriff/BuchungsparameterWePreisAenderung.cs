/*
 * Settable implementation of IBuchungsparameterWePreisAenderung for an
 * IAusfuehrerWePreisAenderung. Positionen stays null until the caller assigns a list.
 */
using System.Collections.Generic;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    public class BuchungsparameterWePreisAenderung : IBuchungsparameterWePreisAenderung
    {
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public int KeyWkop { get; set; }
        public IList<BuchungsparameterWePreisAenderungPosition> Positionen { get; set; }
    }
}
