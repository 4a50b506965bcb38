/*
 * Builds article assortments for one article and variant key pair by joining head rows (Afsk) with
 * their resolved member rows (Afsg). HoleSortimente is the entry point: it loads both row sets
 * with the same two key filters, then attaches to each head the members whose sortiment number
 * matches. The two loaders create a fresh mapper per call and store it in a field.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class ArtikelSortimentMapper : DatenMapper<ArtikelSortiment>, IArtikelSortimentMapper
    {
        protected IAfskMapper _AfskMapper;
        protected IAfsgMapper _AfsgMapper;

        /// <summary>
        /// Result has one entry per head row, in head order. Example: heads with sortiment 1 and 2
        /// and members with sortiment 1, 1 and 3 give head 1 two positions and head 2 an empty
        /// collection, and the member with sortiment 3 is dropped.
        /// </summary>
        public ObservableCollection<ArtikelSortiment> HoleSortimente(ServerParameter parameter, int keyAgru, int keyAaus)
        {
            ObservableCollection<ArtikelSortiment> sortimente = new ObservableCollection<ArtikelSortiment>();

            IEnumerable<Afsk> afskPositionen = _HoleAsfk(parameter, keyAgru, keyAaus);
            ObservableCollection<Afsg> aufgeloesteSortimente = _HoleAfsg(parameter, keyAgru, keyAaus);

            foreach (var afsk in afskPositionen)
            {
                // Each head scans the whole member list, so the work grows with heads times
                // members.
                IEnumerable<Afsg> elemente = aufgeloesteSortimente.Where(x => x.afsg_sortiment == afsk.afsk_sortiment);
                // The collection constructor enumerates the filter at once, so each head gets its
                // own fixed snapshot of positions.
                ArtikelSortiment artikelSortiment = new ArtikelSortiment { Kopf = afsk, Positionen = new ObservableCollection<Afsg>(elemente) };
                sortimente.Add(artikelSortiment);
            }
            return sortimente;
        }

        private IEnumerable<global::GlobaleDefinitionen.Afsk> _HoleAsfk(ServerParameter parameter, int keyAgru, int keyAaus)
        {
            Filterkriterium filterKeyAgru = _ErstelleFilterkriterium("afsk_key_agru", Operator.Gleich, keyAgru, Filtertyp.ANZEIGEN);
            Filterkriterium filterKeyAaus = _ErstelleFilterkriterium("afsk_key_aaus", Operator.Gleich, keyAaus, Filtertyp.ANZEIGEN);
            // A new mapper replaces the field on every call.
            _AfskMapper = new AfskMapper();
            return _AfskMapper.HoleAlleFuerFilter(parameter, new List<Filterkriterium>() { filterKeyAgru, filterKeyAaus });
        }

        private ObservableCollection<global::GlobaleDefinitionen.Afsg> _HoleAfsg(ServerParameter parameter, int keyAgru, int keyAaus)
        {
            // The column names carry the afsg prefix, unlike the afsk names above, so the same
            // keys filter each table by its own columns.
            Filterkriterium filterKeyAgru = _ErstelleFilterkriterium("afsg_key_agru", Operator.Gleich, keyAgru, Filtertyp.ANZEIGEN);
            Filterkriterium filterKeyAaus = _ErstelleFilterkriterium("afsg_key_aaus", Operator.Gleich, keyAaus, Filtertyp.ANZEIGEN);
            _AfsgMapper = new AfsgMapper();
            return _AfsgMapper.HoleAlleFuerFilter(parameter, new List<Filterkriterium>() { filterKeyAgru, filterKeyAaus });
        }

        /// <summary>
        /// Both loaders use this helper with Operator.Gleich and Filtertyp.ANZEIGEN.
        /// </summary>
        private Filterkriterium _ErstelleFilterkriterium(string feld, string feldOperator, object wert, Filtertyp typ)
        {
            return new Filterkriterium()
            {
                Tabellenfeld = feld,
                Operator = feldOperator,
                Wert = wert,
                Filtertyp = typ,
            };
        }

        public override ArtikelSortiment ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return null;
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(ArtikelSortiment element)
        {
            return null;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(ArtikelSortiment element)
        {
            return null;
        }
    }
}
