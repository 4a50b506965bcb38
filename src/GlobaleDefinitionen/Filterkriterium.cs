using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// One condition of a filter: Tabellenfeld Operator Wert. With FilterListe it is a group of
    /// conditions in brackets; Parameter carries named values that a condition's text uses.
    /// For Operator.SelectIn, Wert is the text inside IN ( ), a list or a sub-select.
    /// </summary>
    public class Filterkriterium
    {
        public string Tabellenfeld { get; set; }
        public string Operator { get; set; }
        public object Wert { get; set; }
        public Filtertyp Filtertyp { get; set; }
        public List<Filterkriterium> FilterListe { get; set; }
        public Dictionary<string, object> Parameter { get; set; }

        public static Filterkriterium FilterkriteriumFuer(Filtertyp typ, string vergleich, string tabellenfeld, object wert)
        {
            return new Filterkriterium { Filtertyp = typ, Operator = vergleich, Tabellenfeld = tabellenfeld, Wert = wert };
        }

        public static List<Filterkriterium> FilterkriterienFuer(Filtertyp typ, string vergleich, string tabellenfeld, object wert)
        {
            return new List<Filterkriterium> { FilterkriteriumFuer(typ, vergleich, tabellenfeld, wert) };
        }
    }
}
