using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Collects the tables a filter refers to in TabellenListe and writes their join texts, taken
    /// from the filter joins by table key, into PlatzhalterJoin. A table listed in the dependent
    /// joins gets the joins of the tables it needs written before its own.
    /// </summary>
    public class SqlErstellerBasis : ISqlErstellerBasis
    {
        protected readonly Dictionary<string, string> _FilterJoins;
        protected readonly Dictionary<string, List<string>> _AbhaengigeJoins;

        public SqlErstellerBasis(Dictionary<string, string> filterJoins)
            : this(filterJoins, null)
        {
        }

        public SqlErstellerBasis(Dictionary<string, string> filterJoins, Dictionary<string, List<string>> abhaengigeJoins)
        {
            _FilterJoins = filterJoins ?? new Dictionary<string, string>();
            _AbhaengigeJoins = abhaengigeJoins ?? new Dictionary<string, List<string>>();
            TabellenListe = new List<string>();
            PlatzhalterJoin = string.Empty;
        }

        public string PlatzhalterJoin { get; set; }

        public List<string> TabellenListe { get; set; }

        public virtual void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter)
        {
            PlatzhalterJoin = string.Empty;
            TabellenListe = new List<string>();
            _FuegeTabellenDesFiltersHinzu(filter);
            _ErstellePlatzhalterJoin();
        }

        protected virtual void _ErstellePlatzhalterJoin()
        {
            var verbunden = new List<string>();
            foreach (var tabelle in TabellenListe.ToList())
            {
                _FuegeJoinHinzu(tabelle, verbunden);
            }
        }

        /// <summary>
        /// The join text of the table, empty when the filter joins do not know it.
        /// </summary>
        protected string _HoleJoinWhenVorhanden(string tabelle)
        {
            return tabelle != null && _FilterJoins.TryGetValue(tabelle, out var join) ? join ?? string.Empty : string.Empty;
        }

        protected void _FuegeTabellenDesFiltersHinzu(IEnumerable<Filterkriterium> filter)
        {
            if (filter == null) return;
            foreach (var kriterium in filter)
            {
                _FuegeTabellenDesFiltersHinzu(kriterium.FilterListe);
                var tabelle = _ErmittleTabelleAus(kriterium.Tabellenfeld);
                if (tabelle != null && !TabellenListe.Contains(tabelle)) TabellenListe.Add(tabelle);
            }
        }

        /// <summary>
        /// The table key of a filter column: "agru_key_lief" gives "agru"; a column with an alias,
        /// "l.lief_kurz", gives the key "lief l" or "l" where the joins know one, else "lief".
        /// </summary>
        private string _ErmittleTabelleAus(string tabellenfeld)
        {
            if (string.IsNullOrWhiteSpace(tabellenfeld)) return null;
            string feld = tabellenfeld.Trim();
            string alias = null;
            int punkt = feld.IndexOf('.');
            if (punkt > 0)
            {
                alias = feld.Substring(0, punkt);
                feld = feld.Substring(punkt + 1);
            }
            int strich = feld.IndexOf('_');
            if (strich <= 0 || !feld.Substring(0, strich).All(char.IsLetterOrDigit)) return null;
            string tabelle = feld.Substring(0, strich).ToLower();
            if (alias != null && _FilterJoins.ContainsKey(tabelle + " " + alias)) return tabelle + " " + alias;
            if (alias != null && _FilterJoins.ContainsKey(alias)) return alias;
            return tabelle;
        }

        private void _FuegeJoinHinzu(string tabelle, List<string> verbunden)
        {
            if (verbunden.Contains(tabelle)) return;
            verbunden.Add(tabelle);
            if (_AbhaengigeJoins.TryGetValue(tabelle, out var benoetigteTabellen))
            {
                foreach (var benoetigt in benoetigteTabellen) _FuegeJoinHinzu(benoetigt, verbunden);
            }
            PlatzhalterJoin += _HoleJoinWhenVorhanden(tabelle);
        }
    }
}
