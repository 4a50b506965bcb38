/*
 * Turns list references into a comma-separated field list and a join text for a list statement.
 * The constructor takes the list definitions keyed by reference, the join text per table key, the
 * encryption flag and optional dependent joins. Erstelle then resets every result, gathers fields
 * and tables, and rebuilds PlatzhalterFeldListe and PlatzhalterJoin, so each call replaces the
 * result of the one before.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Builds the field list and the joins of a list statement: the list definitions marked
    /// ImmerHinzufuegen come first, then the chosen result columns in their order; each adds its
    /// field to _FeldListe and its table to TabellenListe, and the tables of the filter follow.
    /// The field list is joined with "," and no blank.
    /// </summary>
    public class SqlErsteller : SqlErstellerBasis, ISqlErsteller
    {
        protected Dictionary<int, ListenDefinition> _ListenDefinitionen;
        protected List<string> _FeldListe;
        protected bool _IstDieDbVerschluesselt;

        public SqlErsteller()
            : this(new Dictionary<int, ListenDefinition>(), new Dictionary<string, string>(), false)
        {
        }

        public SqlErsteller(Dictionary<int, ListenDefinition> listenDefinitionen, Dictionary<string, string> filterJoins, bool istDieDbVerschluesselt)
            : this(listenDefinitionen, filterJoins, istDieDbVerschluesselt, null)
        {
        }

        /// <summary>
        /// Null list definitions become an empty dictionary; the filter joins and dependent joins
        /// go to the base.
        /// </summary>
        public SqlErsteller(Dictionary<int, ListenDefinition> listenDefinitionen, Dictionary<string, string> filterJoins, bool istDieDbVerschluesselt, Dictionary<string, List<string>> abhaengigeJoins)
            : base(filterJoins, abhaengigeJoins)
        {
            _ListenDefinitionen = listenDefinitionen ?? new Dictionary<int, ListenDefinition>();
            _IstDieDbVerschluesselt = istDieDbVerschluesselt;
            _FeldListe = new List<string>();
            PlatzhalterFeldListe = string.Empty;
            PlatzhalterOrderBy = string.Empty;
        }

        public string PlatzhalterFeldListe { get; protected set; }

        public string PlatzhalterOrderBy { get; protected set; }

        public void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter, IList<Ferg> ergebnisSpalten, ArtikellistenDefinitionen listenDefinitionen)
        {
            _FeldListe = new List<string>();
            TabellenListe = new List<string>();
            PlatzhalterFeldListe = string.Empty;
            PlatzhalterJoin = string.Empty;
            PlatzhalterOrderBy = string.Empty;

            // Definitions marked ImmerHinzufuegen come first, in the dictionary's enumeration
            // order.
            var referenzen = _ListenDefinitionen.Where(x => x.Value.ImmerHinzufuegen).Select(x => x.Key).ToList();
            if (ergebnisSpalten != null)
            {
                // Result columns whose reference has no definition are skipped, as are references
                // already taken.
                referenzen.AddRange(ergebnisSpalten.Select(x => (int)x.ferg_listenreferenz).Where(x => _ListenDefinitionen.ContainsKey(x) && !referenzen.Contains(x)));
            }
            // Distinct drops any repeat still left, so each reference adds its field once.
            foreach (var referenz in referenzen.Distinct())
            {
                _FuegeElementeInDieListenEin((short)referenz);
            }
            // Filter tables come after the list tables and are added only when not yet listed.
            _FuegeTabellenDesFiltersHinzu(filter);

            _ErstellePlatzhalterFeldListe();
            // Joins follow the order of TabellenListe, so list tables are joined before filter
            // tables.
            _ErstellePlatzhalterJoin();
        }

        public string ErgaenzeStatementWennVerschluesselteDb(string sql)
        {
            if (!_IstDieDbVerschluesselt) return sql;
            // The result is the key-open text, a line break, the statement, a line break and the
            // key-close text.
            return EncryptionMapperHelper.SqlKeyOpen + "\r\n" + sql + "\r\n" + EncryptionMapperHelper.SqlKeyClose;
        }

        protected virtual void _FuegeElementeInDieListenEin(short listenreferenz)
        {
            // Throws KeyNotFoundException for a reference that has no definition.
            ListenDefinition definition = _ListenDefinitionen[listenreferenz];
            // A definition without a field name can still add its table.
            if (!string.IsNullOrEmpty(definition.Feldname)) _FeldListe.Add(definition.Feldname);
            if (!string.IsNullOrEmpty(definition.Tabelle) && !TabellenListe.Contains(definition.Tabelle)) TabellenListe.Add(definition.Tabelle);
        }

        protected virtual void _ErstellePlatzhalterFeldListe()
        {
            // The fields a.x and b.y give "a.x,b.y"; no fields give an empty string.
            PlatzhalterFeldListe = string.Join(",", _FeldListe);
        }
    }
}
