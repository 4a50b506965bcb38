/*
 * Adapts the base SQL builder for the NOSM list. Fields prefixed "B:" are left out of the select
 * list and any remaining "B:" text is stripped. Each used list reference adds its field and table,
 * and "lief h" is added once when a BevorzugterLieferant field is used.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class NosmSqlErsteller : SqlErsteller
    {
        public NosmSqlErsteller(Dictionary<int, ListenDefinition> listenDefinitionen, Dictionary<string, string> filterJoins, bool istDieDbVerschluesselt, Dictionary<string, List<string>> abhaengigeJoins)
            : base(listenDefinitionen, filterJoins, istDieDbVerschluesselt, abhaengigeJoins)
        {
            _IstDieDbVerschluesselt = istDieDbVerschluesselt;
        }

        protected override void _ErstellePlatzhalterFeldListe()
        {
            // Entries starting with "B:" are removed before the base class builds the field list,
            // so they never appear in PlatzhalterFeldListe.
            _FeldListe = _FeldListe.Where(x => !x.StartsWith("B:")).ToList();
            base._ErstellePlatzhalterFeldListe();
            PlatzhalterFeldListe = PlatzhalterFeldListe.Replace("B:", string.Empty);
        }

        protected override void _FuegeElementeInDieListenEin(short listenreferenz)
        {
            ListenDefinition definition = _ListenDefinitionen[listenreferenz];

            if (!string.IsNullOrEmpty(definition.Feldname))
            {
                _FeldListe.Add(definition.Feldname);
            }

            // Definitions without a table contribute only their field name.
            if (string.IsNullOrEmpty(definition.Tabelle))
            {
                return;
            }

            // "lief h" is added at most once, even if several BevorzugterLieferant fields are
            // used, and it comes before the definition's own table.
            if (definition.Feldname != null && definition.Feldname.Contains("BevorzugterLieferant") && !TabellenListe.Contains("lief h"))
            {
                TabellenListe.Add("lief h");
            }

            TabellenListe.Add(definition.Tabelle);
        }
    }
}
