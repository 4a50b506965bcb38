/*
 * Loads the lookup data needed to label a list of InbPosition rows: branches, staff, tills, VAT
 * rates and codes, till receipt headers, and the customers those headers reference. ErmittleFuer
 * runs a fixed sequence: it checks and stores the inputs, makes sure a customer mapper exists, and
 * lets the filter builder derive criteria from the positions. It then queries each mapper and
 * exposes the results as public collections. Branch, staff, till and receipt lookups run only when
 * their filter is non-empty, and a collection that is skipped keeps whatever value it had before.
 * Errors reported by the mappers are merged at the end into AktuelleFehlermeldungen, which is
 * reset on every call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff {
    public class InbPositionBezeichnungenDatenErmittler : IInbPositionBezeichnungenDatenErmittler {
        #region Private Felder

        private ServerParameter _ServerParameter;
        private IList<InbPosition> _InbPositionen;
        private readonly IInbPositionBezeichnungenFilterErsteller _FilterErsteller;
        private IList<Filterkriterium> _FiliFilter;
        private IList<Filterkriterium> _PersFilter;
        private IList<Filterkriterium> _Kassenfilter;
        private IList<Filterkriterium> _KabkFilter;

        private readonly IFiliMapper _FiliMapper;
        private readonly IPersMapper _PersMapper;
        private readonly IKassMapper _KassMapper;
        private readonly IMwstMapper _MwstMapper;
        private readonly IMwkzMapper _MwKzMapper;
        private readonly IKabkMapper _KabkMapper;
        private IKundMapper _KundMapper;

        #endregion

        #region Eigenschaften

        public FehlerObjekt AktuelleFehlermeldungen { get; set; }
        public ObservableCollection<Fili> Filialen { get; set; }
        public ObservableCollection<Pers> Personal { get; set; }
        public ObservableCollection<Kass> Kassen { get; set; }
        public ObservableCollection<Mwst> Mwst { get; set; }
        public ObservableCollection<Mwkz> Mwkz { get; set; }
        public ObservableCollection<Kund> Kunden { get; set; }
        public ObservableCollection<Kabk> Kabk { get; set; }

        /// <summary>
        /// Factory that _ErstelleBenoetigtenMapper uses to create the customer mapper when none was
        /// injected; it is called with null as the database access argument.
        /// </summary>
        protected Func<ServerParameter, IDbZugriff, Object> _Erzeuge { get; set; }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Passes null for the customer mapper and sets _Erzeuge, so the KundMapper is created on
        /// the first ErmittleFuer call rather than here.
        /// </summary>
        public InbPositionBezeichnungenDatenErmittler()
            : this(new FiliMapper(), new PersMapper(), new KassMapper(), new MwstMapper(), new MwkzMapper(), null, new KabkMapper(), new InbPositionBezeichnungenFilterErsteller()) {
            _Erzeuge = (serverParameter, dbZugriff) => new KundMapper();
        }

        /// <summary>
        /// Arguments are stored without checks. kundMapper may be null only if _Erzeuge is set
        /// later; otherwise _ErstelleBenoetigtenMapper throws NoNullAllowedException.
        /// </summary>
        public InbPositionBezeichnungenDatenErmittler(IFiliMapper filiMapper, IPersMapper persMapper, IKassMapper kassMapper, IMwstMapper mwstMapper, IMwkzMapper mwKzMapper, IKundMapper kundMapper, IKabkMapper kabkMapper, IInbPositionBezeichnungenFilterErsteller filterErsteller) {
            _FiliMapper = filiMapper;
            _PersMapper = persMapper;
            _KassMapper = kassMapper;
            _MwstMapper = mwstMapper;
            _MwKzMapper = mwKzMapper;
            _KundMapper = kundMapper;
            _KabkMapper = kabkMapper;
            _FilterErsteller = filterErsteller;
        }

        #endregion

        #region Public Methoden

        /// <summary>
        /// The order matters. _PruefeParameter resets the errors and stores _ServerParameter, which
        /// the mapper creation then uses. Filters must exist before the lookups run.
        /// _ErmittelFehler comes last so it sees the errors of every query. A null argument throws
        /// ArgumentNullException after the error object has already been replaced.
        /// </summary>
        public void ErmittleFuer(ServerParameter serverParameter, IList<InbPosition> inbPositionen) {
            _PruefeParameter(serverParameter, inbPositionen);
            _ErstelleBenoetigtenMapper(_ServerParameter);
            _ErstelleFilter();
            _ErmittelFilialen();
            _ErmittelPersonal();
            _ErmittelKassen();
            _ErmittelMwSt();
            _ErmittelKundenNachKassenTabellen();
            _ErmittelFehler();
        }
        #endregion

        #region Methoden der eigenen Klasse

        /// <summary>
        /// Copies the builder's four lists for the current positions; a null list means nothing
        /// qualified for that table, and the lookup methods then skip the query.
        /// </summary>
        private void _ErstelleFilter() {
            _FilterErsteller.ErstelleFilterFuer(_InbPositionen);
            _FiliFilter = _FilterErsteller.FilterFili;
            _PersFilter = _FilterErsteller.FilterPers;
            _Kassenfilter = _FilterErsteller.FilterKasse;
            _KabkFilter = _FilterErsteller.FilterKabk;
        }

        private void _PruefeParameter(ServerParameter serverParameter, IList<InbPosition> inbPositionen) {
            AktuelleFehlermeldungen = new FehlerObjekt();
            if(serverParameter == null) throw new ArgumentNullException("serverParameter");
            if(inbPositionen == null) throw new ArgumentNullException("inbPositionen");
            _ServerParameter = serverParameter;
            _InbPositionen = inbPositionen;
        }

        /// <summary>
        /// VAT rates and VAT codes are always read in full, regardless of which positions were
        /// passed.
        /// </summary>
        private void _ErmittelMwSt() {
            Mwst = _MwstMapper.HoleAlle(_ServerParameter);
            Mwkz = _MwKzMapper.HoleAlle(_ServerParameter);
        }

        private void _ErmittelKassen() {
            if(_Kassenfilter != null && _Kassenfilter.Any()) Kassen = _KassMapper.HoleEinfacheListeFuerFilter(_ServerParameter, _Kassenfilter);
        }

        private void _ErmittelPersonal() {
            if(_PersFilter != null && _PersFilter.Any()) Personal = _PersMapper.HoleAlleFuerFilter(_ServerParameter, _PersFilter);
        }

        private void _ErmittelFilialen() {
            if(_FiliFilter != null && _FiliFilter.Any()) Filialen = _FiliMapper.HoleAlleFuerFilter(_ServerParameter, _FiliFilter);
        }

        /// <summary>
        /// This is a two-step lookup. First the receipt headers matching the receipt filter are
        /// loaded. Their customer keys are then turned into one IN list, e.g. keys 7, 3, 7 become
        /// "7, 3" on kund_key_kund. If that list is empty, Kunden is left untouched.
        /// </summary>
        private void _ErmittelKundenNachKassenTabellen() {
            if(_KabkFilter == null || !_KabkFilter.Any()) return;
            Kabk = _KabkMapper.HoleAlleFuerFilterListenVerarbeitung(_ServerParameter, _KabkFilter);
            string kundKeys = _ErstelleInListe(Kabk.Select(x => x.kabk_key_kund));
            if(string.IsNullOrWhiteSpace(kundKeys)) return;
            IList<Filterkriterium> kundenFilter = new List<Filterkriterium> { new Filterkriterium { Tabellenfeld = "kund_key_kund", Operator = Operator.SelectIn, Wert = kundKeys } };
            Kunden = _KundMapper.HoleAlleFuerFilter(_ServerParameter, kundenFilter);
        }

        /// <summary>
        /// Reads the error object of all seven mappers, including the customer mapper even when no
        /// customer query ran in this call.
        /// </summary>
        private void _ErmittelFehler() {
            _ErgaenzeAktuelleFehlermeldungen(_FiliMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_PersMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_KassMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_MwstMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_MwKzMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_KabkMapper.AktuelleFehlermeldungen);
            _ErgaenzeAktuelleFehlermeldungen(_KundMapper.AktuelleFehlermeldungen);
        }

        /// <summary>
        /// Null error objects and those without errors are skipped, so only real messages are
        /// appended.
        /// </summary>
        private void _ErgaenzeAktuelleFehlermeldungen(FehlerObjekt fehler) {
            if(fehler != null && fehler.HatFehler()) AktuelleFehlermeldungen.AddRange(fehler);
        }

        /// <summary>
        /// Builds an SQL IN value with duplicates removed in first-seen order, e.g. [5, 2, 5] gives
        /// "5, 2"; an empty or null sequence gives an empty string.
        /// </summary>
        private string _ErstelleInListe(IEnumerable<Int32> liste) {
            if(liste == null || !liste.Any()) return string.Empty;
            return string.Join(", ", liste.Distinct());
        }

        /// <summary>
        /// Returns early when a mapper was injected or created by an earlier call, so the factory
        /// is not called again after it has succeeded once. It is virtual so a subclass can supply
        /// the mapper differently.
        /// </summary>
        protected virtual void _ErstelleBenoetigtenMapper(ServerParameter serverparameter) {
            if(_KundMapper != null) return;
            if(_Erzeuge == null) throw new NoNullAllowedException("Datenmapperfabrik");
            _KundMapper = (IKundMapper)_Erzeuge(serverparameter, null);
        }

        #endregion
    }
}
