using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Collects the tables the filter fields belong to (a field name up to its first '_', e.g.
    /// agru for agru_anr) and joins them with the join texts of filterJoins, keyed by table.
    /// </summary>
    public class SqlErstellerBasis : ISqlErstellerBasis
    {
        private readonly Dictionary<string, string> _FilterJoins;

        public SqlErstellerBasis(Dictionary<string, string> filterJoins)
        {
            _FilterJoins = filterJoins;
            TabellenListe = new List<string>();
            PlatzhalterJoin = string.Empty;
        }

        public List<string> TabellenListe { get; set; }

        public string PlatzhalterJoin { get; protected set; }

        public void Erstelle(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            TabellenListe = new List<string>();
            PlatzhalterJoin = string.Empty;
            _ErmittleTabellen(filterkriterien);
            _ErstellePlatzhalterJoin();
        }

        protected virtual void _ErstellePlatzhalterJoin()
        {
            foreach (string tabelle in TabellenListe)
            {
                string join;
                if (_FilterJoins.TryGetValue(tabelle, out join)) PlatzhalterJoin += join;
            }
        }

        private void _ErmittleTabellen(IEnumerable<Filterkriterium> filterkriterien)
        {
            foreach (Filterkriterium kriterium in filterkriterien ?? new Filterkriterium[0])
            {
                if (kriterium.FilterListe != null) _ErmittleTabellen(kriterium.FilterListe);
                if (string.IsNullOrEmpty(kriterium.Tabellenfeld)) continue;
                string feld = kriterium.Tabellenfeld.Substring(kriterium.Tabellenfeld.LastIndexOf('.') + 1);
                int ende = feld.IndexOf('_');
                string tabelle = ende > 0 ? feld.Substring(0, ende).ToLowerInvariant() : null;
                if (tabelle != null && !TabellenListe.Contains(tabelle)) TabellenListe.Add(tabelle);
            }
        }
    }
}
