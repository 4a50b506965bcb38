/*
 * Builds WHERE-clause text for transfer queries and the matching database parameters.
 * Initialisiere must run first, because both builders read the executor and server parameters it
 * stores. Each builder returns the filter text and writes the parameters into DatenParameter,
 * which the caller reads afterwards. ErstelleFilterUndFilterParameter adds an AND term for every
 * filter property that is set, and _ParameterListe adds a value under the same conditions, so
 * placeholder names in the text and bound names stay in step. The Transfer and Empfangen
 * checkboxes form a separate parenthesized OR group that is ANDed onto the rest.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class TransferFilterErsteller : ITransferFilterErsteller
    {
        /// <summary>
        /// These placeholder names appear both in the filter text and in _ParameterListe. A change
        /// on one side only leaves the placeholder unbound.
        /// </summary>
        private const string _KeyAgru = "@KeyAgru";
        private const string _KeyFiliVon = "@KeyFiliVon";
        private const string _KeyFiliAn = "@KeyFiliAn";
        private const string _KeyLief = "@KeyLief";
        private const string _KeySaison = "@KeySaison";
        private const string _BelegNr = "@BelegNr";
        private const string _DatumVon = "@DatumVon";
        private const string _DatumBis = "@DatumBis";
        private const string _Herstellerartikelnr = "@Herstellerartikelnr";
        private const string _Warengruppe = "@Warengruppe";
        /// <summary>
        /// Set by Initialisiere. ErstelleFilterFuerBelegnummern never reads it, so it may be null
        /// on that path.
        /// </summary>
        private TrfsAuswahlFilterParameter _FilterParameter;
        private IAbfragenAusfuehrer _AbfragenAusfuehrer;
        private ServerParameter _ServerParameter;

        /// <summary>
        /// Overwritten by each builder call, so it only matches the filter text from the most
        /// recent call.
        /// </summary>
        public IDataParameter[] DatenParameter { get; set; }

        public void Initialisiere(ServerParameter serverParameter, IAbfragenAusfuehrer abfragenAusfuehrer, TrfsAuswahlFilterParameter filterParameter)
        {
            _FilterParameter = filterParameter;
            _AbfragenAusfuehrer = abfragenAusfuehrer;
            _ServerParameter = serverParameter;
        }

        public string ErstelleFilterFuerBelegnummern(List<string> belegnummern)
        {
            // For ["A","B"] this gives "lsbp_ls_artikel IN (@Belegnummer0,@Belegnummer1)", and the
            // same indices name the values bound below. An empty list gives "IN ()".
            string belegnummernFuerIn = string.Join(",", belegnummern.Select((x, index) => $"@Belegnummer{index}").ToList());
            string filter = $"lsbp_ls_artikel IN ({belegnummernFuerIn})";
            // @Mandant is bound first even though the filter text here does not use it; the
            // surrounding statement may use it.
            var parameterListe = new List<IDataParameter>(_ErstelleParameterFuerMandant());
            parameterListe.AddRange(belegnummern.Select((x, index) => _AbfragenAusfuehrer.ErzeugeParameter($"@Belegnummer{index}", x)));
            DatenParameter = parameterListe.ToArray();
            return filter;
        }

        private IDataParameter[] _ErstelleParameterFuerMandant()
        {
            var parameterHandler = new List<IDataParameter> { _AbfragenAusfuehrer.ErzeugeParameter("@Mandant", _ServerParameter.Mandant) };
            return parameterHandler.ToArray();
        }

        public string ErstelleFilterUndFilterParameter()
        {
            string filter = string.Empty;
            string orfilter = string.Empty;

            if (_FilterParameter.KeyAgru > 0)
            {
                filter = _ErweitereFilterUm(filter, "agru_key_agru", _KeyAgru, Operator.Gleich);
            }

            if (_FilterParameter.KeyFiliVon > 0)
            {
                filter = _ErweitereFilterUm(filter, "lsbp_key_fili_von", _KeyFiliVon, Operator.Gleich);
            }

            if (_FilterParameter.KeyFiliAn > 0)
            {
                filter = _ErweitereFilterUm(filter, "lsbp_key_fili_an", _KeyFiliAn, Operator.Gleich);
            }

            if (_FilterParameter.KeyLief > 0)
            {
                filter = _ErweitereFilterUm(filter, "lief_key_lief", _KeyLief, Operator.Gleich);
            }

            if (_FilterParameter.KeySaison > 0)
            {
                filter = _ErweitereFilterUm(filter, "sais_key_saison", _KeySaison, Operator.Gleich);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.Warengruppe))
            {
                // Only the first character of agru_warengrp is compared with the given value.
                filter = _ErweitereFilterUm(filter, "LEFT(agru_warengrp, 1)", _Warengruppe, Operator.Gleich);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.Belegnummer))
            {
                // The value bound for this Like term is passed through PasseAnFuerInSuche in
                // _ParameterListe.
                filter = _ErweitereFilterUm(filter, "lsbp_ls_artikel", _BelegNr, Operator.Like);
            }

            // Both date bounds use the same column, so setting both gives an inclusive range.
            if (_FilterParameter.DatumVon != null)
            {
                filter = _ErweitereFilterUm(filter, "bkor_budat", _DatumVon, Operator.GroesserGleich);
            }

            if (_FilterParameter.DatumBis != null)
            {
                filter = _ErweitereFilterUm(filter, "bkor_budat", _DatumBis, Operator.KleinerGleich);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.HerstellerArtikelnummer))
            {
                filter = _ErweitereFilterUm(filter, "aaus_lianr", _Herstellerartikelnr, Operator.Like);
            }

            if (_FilterParameter.MeineTransferscheine)
            {
                // The editor value is written into the text directly, formatted with invariant
                // culture. It has no parameter entry.
                filter = _ErweitereFilterUm(filter, "lsbp_anlageeditor", _ServerParameter.Editor.ToString(CultureInfo.InvariantCulture), Operator.Gleich);
            }

            // A receipt-number search with neither checkbox set keeps only positions whose open
            // quantity is above zero.
            if (!string.IsNullOrEmpty(_FilterParameter.Belegnummer) && !_FilterParameter.Transfer && !_FilterParameter.Empfangen)
            {
                filter = _ErweitereFilterUm(filter, "lsbp_menge_offen", "0", Operator.GroesserAls);
            }

            // With both checkboxes set, the two conditions join into one parenthesized OR group.
            if (_FilterParameter.Transfer)
            {
                orfilter = _ErweitereCheckBoxFilterUm(orfilter, "lsbp_menge_offen", "0", Operator.Ungleich);
            }

            if (_FilterParameter.Empfangen)
            {
                orfilter = _ErweitereCheckBoxFilterUm(orfilter, "lsbp_menge_offen", "0", Operator.Gleich);
            }

            // Parameters are built before the early returns, so DatenParameter is also set when
            // "1=1" is returned.
            DatenParameter = _AbfragenAusfuehrer.ErzeugeParameterAus(_ParameterListe());

            if (string.IsNullOrEmpty(filter) && string.IsNullOrEmpty(orfilter))
            {
                // "1=1" keeps the WHERE placeholder valid when no condition applies.
                return "1=1";
            }

            if (string.IsNullOrEmpty(orfilter))
            {
                return filter;
            }

            if (string.IsNullOrEmpty(filter))
            {
                return orfilter;
            }

            return filter + " AND " + orfilter;
        }

        private Dictionary<string, object> _ParameterListe()
        {
            var parameterListe = new Dictionary<string, object>
                                     {
                                         { "@Mandant", _ServerParameter.Mandant }
                                     };

            if (_FilterParameter.KeyAgru > 0)
            {
                parameterListe.Add(_KeyAgru, _FilterParameter.KeyAgru);
            }

            if (_FilterParameter.KeyFiliVon > 0)
            {
                parameterListe.Add(_KeyFiliVon, _FilterParameter.KeyFiliVon);
            }

            if (_FilterParameter.KeyFiliAn > 0)
            {
                parameterListe.Add(_KeyFiliAn, _FilterParameter.KeyFiliAn);
            }

            if (_FilterParameter.KeyLief > 0)
            {
                parameterListe.Add(_KeyLief, _FilterParameter.KeyLief);
            }

            if (_FilterParameter.KeySaison > 0)
            {
                parameterListe.Add(_KeySaison, _FilterParameter.KeySaison);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.Warengruppe))
            {
                parameterListe.Add(_Warengruppe, _FilterParameter.Warengruppe);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.Belegnummer))
            {
                parameterListe.Add(_BelegNr, _FilterParameter.Belegnummer.PasseAnFuerInSuche());
            }

            if (_FilterParameter.DatumVon != null)
            {
                parameterListe.Add(_DatumVon, _FilterParameter.DatumVon);
            }

            if (_FilterParameter.DatumBis != null)
            {
                parameterListe.Add(_DatumBis, _FilterParameter.DatumBis);
            }

            if (!string.IsNullOrEmpty(_FilterParameter.HerstellerArtikelnummer))
            {
                parameterListe.Add(_Herstellerartikelnr, _FilterParameter.HerstellerArtikelnummer.PasseAnFuerInSuche());
            }

            return parameterListe;
        }

        /// <summary>
        /// The first term has no prefix, and each later term is preceded by "\r\nAND ". The
        /// operator is padded with a space on each side, and the value is inserted as given.
        /// </summary>
        private string _ErweitereFilterUm(string filter, string feld, string wert, string operatror)
        {
            string formattierterOperator = " " + operatror + " ";

            if (filter.Length == 0)
            {
                return filter + feld + formattierterOperator + wert;
            }

            return filter + "\r\nAND " + feld + formattierterOperator + wert;
        }

        /// <summary>
        /// The first call wraps its term in parentheses. A later call removes the closing ")",
        /// appends " OR " and the new term, then closes again, so two calls give "(a OR b)".
        /// </summary>
        private string _ErweitereCheckBoxFilterUm(string orFilter, string feld, string wert, string operatror)
        {
            string formattierterOperator = " " + operatror + " ";

            if (orFilter.Length == 0)
            {
                return "(" + orFilter + feld + formattierterOperator + wert + ")";
            }

            orFilter = orFilter.EntferneAmEnde(")");
            return orFilter + " OR " + feld + formattierterOperator + wert + ")";
        }
    }
}
