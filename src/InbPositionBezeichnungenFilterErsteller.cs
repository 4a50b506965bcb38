/*
 * Turns a list of InbPosition rows into filter criteria for the branch, staff, till and till
 * receipt lookups. ErstelleFilterFuer first gathers values from the positions, either as
 * comma-separated IN strings of keys and numbers or as filtered subsets of positions. It then
 * builds one nested Filterkriterium list per table from those values. Till and receipt filters are
 * an Oder group with one sub-group per distinct combination of fields. A filter property is null
 * when no position qualifies. For an empty list the method returns before building anything, so
 * the four properties keep the values from any earlier call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {
    public class InbPositionBezeichnungenFilterErsteller : IInbPositionBezeichnungenFilterErsteller {

        #region Private Felder

        private IList<InbPosition> _InbPositionen;

        private string _KeyFilis;
        private string _Filis;
        private string _KeyPerss;
        private string _Perss;
        /// <summary>
        /// _Kabks and _Kassen hold deferred Where queries over _InbPositionen, so they are
        /// evaluated only when the filters are built.
        /// </summary>
        private IEnumerable<InbPosition> _Kabks;
        private IEnumerable<InbPosition> _Kassen;

        #endregion

        #region Eigenschaften

        public IList<Filterkriterium> FilterFili { get; set; }

        public IList<Filterkriterium> FilterPers { get; set; }

        public IList<Filterkriterium> FilterKasse { get; set; }

        public IList<Filterkriterium> FilterKabk { get; set; }

        #endregion

        #region Public Methoden

        /// <summary>
        /// Null throws ArgumentNullException; an empty list stops after the check.
        /// </summary>
        public void ErstelleFilterFuer(IList<InbPosition> inbPositionen) {
            _PruefeParameter(inbPositionen);
            if(!inbPositionen.Any()) return;
            _ErstelleFilterWerte();
            _ErstelleFilter();
        }
        #endregion

        #region Methoden der eigenen Klasse

        private void _PruefeParameter(IList<InbPosition> inbPositionen) {
            if(inbPositionen == null) throw new ArgumentNullException("inbPositionen");
            _InbPositionen = inbPositionen;
        }

        private void _ErstelleFilterWerte() {
            _ErstelleFiliFilterwerte();
            _ErstellePersFilterwerte();
            _ErstelleKassenFilterwerte();
            _ErstelleKabkFilterwerte();
        }

        private void _ErstelleKabkFilterwerte() {
            // A receipt needs a branch key of at least 0 (0 counts as valid) plus a positive till,
            // till-type key and receipt number; positions missing any of these are not looked up.
            _Kabks = _InbPositionen.Where(x => x.kabp_key_fili >= 0 && x.kabp_kasse > 0 && x.kabp_key_kast > 0 && x.kabp_bonnr > 0);
        }

        private void _ErstelleKassenFilterwerte() {
            // Till number 254 qualifies whatever its branch key; every other till needs a branch
            // key of at least 0 and a positive till number.
            _Kassen = _InbPositionen.Where(x => (x.kabp_key_fili >= 0 && x.kabp_kasse > 0) || x.kabp_kasse == 254);
        }

        private void _ErstellePersFilterwerte() {
            // Keys are taken from 0 upward, while staff numbers must be greater than 0; the same
            // split applies to branches below.
            IEnumerable<Int32> _Keys = _InbPositionen.Where(x => x.kabp_key_pers >= 0).Select(x => x.kabp_key_pers);
            _KeyPerss = _ErstelleInListe(_Keys);

            IEnumerable<Decimal> _Nr = _InbPositionen.Where(x => x.PersPers > 0).Select(x => x.PersPers);
            _Perss = _ErstelleInListe(_Nr);
        }

        private void _ErstelleFiliFilterwerte() {
            IEnumerable<Int32> _FiliKeys = _InbPositionen.Where(x => x.kabp_key_fili >= 0).Select(x => x.kabp_key_fili);
            _KeyFilis = _ErstelleInListe(_FiliKeys);
            IEnumerable<Decimal> _FiliNr = _InbPositionen.Where(x => x.FiliFili > 0).Select(x => x.FiliFili);
            _Filis = _ErstelleInListe(_FiliNr);
        }

        private void _ErstelleFilter() {
            _ErstelleFiliFilter();
            _ErstellePersFilter();
            _ErstelleKassenFilter();
            _ErstelleKabkFilter();
        }

        /// <summary>
        /// Returns a one-element list holding a group with an IN criterion for each non-empty
        /// string, or null when both are empty. For example, perkey "3, 8" with an empty pernum
        /// gives a single criterion on keyfeld with Wert "3, 8".
        /// </summary>
        private List<Filterkriterium> _ErstelleFilter(string perkey, string pernum, string keyfeld, string numfeld) {
            Filterkriterium keyFilter = null;
            if(!string.IsNullOrWhiteSpace(perkey)) keyFilter = new Filterkriterium { Filtertyp = Filtertyp.Gleich, Operator = Operator.SelectIn, Tabellenfeld = keyfeld, Wert = perkey };

            Filterkriterium numFilter = null;
            if(!string.IsNullOrWhiteSpace(pernum)) numFilter = new Filterkriterium { Filtertyp = Filtertyp.Gleich, Operator = Operator.SelectIn, Tabellenfeld = numfeld, Wert = pernum };

            Filterkriterium perFilter = new Filterkriterium { FilterListe = new List<Filterkriterium>() };

            if(keyFilter != null) perFilter.FilterListe.Add(keyFilter);
            if(numFilter != null) perFilter.FilterListe.Add(numFilter);
            if(perFilter.FilterListe.Any()) return new List<Filterkriterium> { perFilter };
            return null;
        }

        private void _ErstelleFiliFilter() {
            FilterFili = _ErstelleFilter(_KeyFilis, _Filis, "fili_key_fili", "fili_fili");
        }

        private void _ErstellePersFilter() {
            FilterPers = _ErstelleFilter(_KeyPerss, _Perss, "pers_key_pers", "pers_pers");
        }

        private void _ErstelleKassenFilter() {
            if(_Kassen == null || !_Kassen.Any()) { FilterKasse = null; return; }
            // Anonymous types compare by value, so Distinct removes repeated branch/till pairs;
            // positions (1,2), (1,2), (0,254) yield two sub-groups.
            var _KassenAnlagen = _Kassen.Select(kas => new {kabp_key_fili = kas.kabp_key_fili, kabp_kasse = kas.kabp_kasse});
            Filterkriterium kassenFilter = new Filterkriterium { FilterListe = new List<Filterkriterium>(), Filtertyp = Filtertyp.Oder };
            foreach(var kasse in _KassenAnlagen.Distinct()) {
                Filterkriterium _Kassenfilter = new Filterkriterium {
                    Filtertyp = Filtertyp.Gleich,
                    FilterListe = new List<Filterkriterium> {
                        new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kass_kasse", Wert = kasse.kabp_kasse}
                    }
                };
                // A till numbered 254 or above is matched by till number alone; lower numbers also
                // need kass_key_fili to equal the position's branch key.
                if(kasse.kabp_kasse < 254) {
                    _Kassenfilter.FilterListe.Add(new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kass_key_fili", Wert = kasse.kabp_key_fili });
                }
                kassenFilter.FilterListe.Add(_Kassenfilter);
            }
            FilterKasse = new List<Filterkriterium> { kassenFilter };
        }

        private void _ErstelleKabkFilter() {
            if(_Kabks == null || !_Kabks.Any()) { FilterKabk = null; return; }
            // Each distinct combination of branch, till, receipt number and till-type key becomes
            // one Gleich group of four field comparisons on the kabk columns.
            var _KassenAnlagen = _Kabks.Select(ka => new { kabp_key_fili = ka.kabp_key_fili, kabp_kasse = ka.kabp_kasse, kabp_bonnr = ka.kabp_bonnr, kabp_key_kast = ka.kabp_key_kast });
            Filterkriterium kassenFilter = new Filterkriterium { FilterListe = new List<Filterkriterium>(), Filtertyp = Filtertyp.Oder };
            foreach(var kasse in _KassenAnlagen.Distinct()) {
                Filterkriterium _Kassenfilter = new Filterkriterium {
                    Filtertyp = Filtertyp.Gleich,
                    FilterListe = new List<Filterkriterium> {
                        new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kabk_key_fili", Wert = kasse.kabp_key_fili},
                        new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kabk_kasse", Wert = kasse.kabp_kasse},
                        new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kabk_bonnr", Wert = kasse.kabp_bonnr},
                        new Filterkriterium { Filtertyp = Filtertyp.Oder, Operator = Operator.Gleich, Tabellenfeld = "kabk_key_kast", Wert = kasse.kabp_key_kast}
                    }
                };
                kassenFilter.FilterListe.Add(_Kassenfilter);
            }
            FilterKabk = new List<Filterkriterium> { kassenFilter };
        }

        private string _ErstelleInListe(IEnumerable<Int32> liste) {
            if(liste == null || !liste.Any()) return string.Empty;
            return string.Join(", ", liste.Distinct());
        }

        /// <summary>
        /// Decimals are written with the invariant culture, so the decimal separator is a dot; for
        /// example 12.5, 3, 12.5 gives "12.5, 3".
        /// </summary>
        private string _ErstelleInListe(IEnumerable<Decimal> liste) {
            if(liste == null || !liste.Any()) return string.Empty;
            string ergebnis = string.Empty;
            foreach(Decimal dc in liste.Distinct()) {
                if(ergebnis.Length > 0) ergebnis += ", ";
                ergebnis += dc.ToString(CultureInfo.InvariantCulture).Replace(",", ".");
            }
            return ergebnis;
        }
        #endregion
    }
}
