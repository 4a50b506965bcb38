using System.Collections.Generic;
using System.Text;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Turns filter criteria into a WHERE condition (without a leading AND) and its parameters.
    /// Values are sent as parameters @Filter0, @Filter1, ...; an IN criterion puts its value,
    /// a list or a sub-select, into the text. Criteria are joined with AND; a criterion of type
    /// OderBedingungFilter with OR, and the members of a group of type Oder with OR.
    /// </summary>
    public class FilterWandler
    {
        private int _Nummer;

        public FilterWandler()
        {
            Parameterliste = new Dictionary<string, object>();
            WhereStatement = string.Empty;
        }

        public Dictionary<string, object> Parameterliste { get; private set; }

        public string WhereStatement { get; private set; }

        public void Wandle(IList<Filterkriterium> filterkriterien)
        {
            WhereStatement = filterkriterien == null ? string.Empty : _WandleListe(filterkriterien, " AND ");
        }

        private string _WandleListe(IEnumerable<Filterkriterium> filterkriterien, string verknuepfung)
        {
            var bedingungen = new StringBuilder();
            foreach (Filterkriterium kriterium in filterkriterien)
            {
                string bedingung = _Wandle(kriterium);
                if (bedingung.Length == 0) continue;
                if (bedingungen.Length > 0)
                    bedingungen.Append(kriterium.Filtertyp == Filtertyp.OderBedingungFilter ? " OR " : verknuepfung);
                bedingungen.Append(bedingung);
            }
            return bedingungen.ToString();
        }

        private string _Wandle(Filterkriterium kriterium)
        {
            if (kriterium.Parameter != null)
                foreach (KeyValuePair<string, object> parameter in kriterium.Parameter) Parameterliste[parameter.Key] = parameter.Value;

            if (kriterium.FilterListe != null)
            {
                string gruppe = _WandleListe(kriterium.FilterListe, kriterium.Filtertyp == Filtertyp.Oder ? " OR " : " AND ");
                return gruppe.Length == 0 ? gruppe : "(" + gruppe + ")";
            }

            if (kriterium.Operator == Operator.SelectIn)
                return kriterium.Tabellenfeld + " IN (" + kriterium.Wert + ")";

            string name = "@Filter" + _Nummer++;
            Parameterliste[name] = kriterium.Wert;
            return kriterium.Tabellenfeld + " " + kriterium.Operator + " " + name;
        }
    }
}
