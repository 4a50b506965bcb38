using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen.Einstellungenverwaltung;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The columns of the article overview: the keys of article and variant always, then one
    /// column per chosen setting, numbered from 10 in the order of the settings. A field named
    /// table_column brings in its table; display texts and computed figures name none.
    /// </summary>
    public class MasListenDefinitionen : Dictionary<int, ListenDefinition>
    {
        private static readonly string[] _Schluesselfelder = { "agru_key_agru", "aaus_key_aaus" };

        public MasListenDefinitionen(IList<Aein> einstellungen)
        {
            Add(1, new ListenDefinition { Feldname = "agru_key_agru", Tabelle = "agru", ImmerHinzufuegen = true });
            Add(2, new ListenDefinition { Feldname = "aaus_key_aaus", Tabelle = "aaus", ImmerHinzufuegen = true });
            foreach (var spalte in _GewaehlteSpalten(einstellungen))
            {
                Add(spalte.Key, new ListenDefinition { Feldname = spalte.Value, Tabelle = _TabelleVon(spalte.Value) });
            }
        }

        public List<Ferg> ErstelleFilterErgenisseAus(List<Aein> einstellungen)
        {
            return _GewaehlteSpalten(einstellungen).Select(x => new Ferg { ferg_listenreferenz = (short)x.Key }).ToList();
        }

        private static IEnumerable<KeyValuePair<int, string>> _GewaehlteSpalten(IEnumerable<Aein> einstellungen)
        {
            return (einstellungen ?? Enumerable.Empty<Aein>())
                .Select(x => x.aein_wert)
                .Where(x => !string.IsNullOrWhiteSpace(x) && !_Schluesselfelder.Contains(x))
                .Distinct()
                .Select((feldname, index) => new KeyValuePair<int, string>(10 + index, feldname));
        }

        private static string _TabelleVon(string feldname)
        {
            int strich = feldname.IndexOf('_');
            return strich > 0 && feldname.Take(strich).All(char.IsLower) ? feldname.Substring(0, strich) : null;
        }
    }
}
