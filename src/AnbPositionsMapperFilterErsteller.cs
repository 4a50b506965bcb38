/*
 * Builds SQL WHERE fragments as text for the order-selection queries. The values are bound later
 * as parameters whose names come from the properties here. Initialisiere stores the selection
 * filter and a flag, and every builder reads them. The position-based builders number each
 * parameter name with the position's index. AnbPositionsParameterErsteller uses the same names and
 * the same numbering, so the two classes must change together. Each fragment begins with AND, and
 * several builders call private helpers that append further AND conditions in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implementationen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public class AnbPositionsMapperFilterErsteller : IAnbPositionsMapperFilterErsteller
    {
        /// <summary>
        /// Must be set by Initialisiere before any builder that reads it. Most builders dereference
        /// it without a null check.
        /// </summary>
        AnbAuftragsauswahlFilterParameter _AuftragsauswahlFilter;
        /// <summary>
        /// Adds a third column to the order-number search in _ErstelleBestellNrFilter.
        /// </summary>
        bool _IposVedes;

        public string KeyLief
        {
            get { return "@KeyLief"; }
        }
        public string KeyAgru
        {
            get { return "@KeyAgru"; }
        }
        public string KeySaison
        {
            get { return "@KeySaison"; }
        }
        public string KeyDisposaison
        {
            get { return "@KeyDisposaison"; }
        }
        public string KeyFili
        {
            get { return "@KeyFili"; }
        }
        public string LieferterminVon
        {
            get { return "@LieferterminVon"; }
        }
        public string LieferterminBis
        {
            get { return "@LieferterminBis"; }
        }
        public string Modell
        {
            get { return "@Modell"; }
        }
        public string Status
        {
            get { return "@Status"; }
        }
        public string BelegNr
        {
            get { return "@BelegNr"; }
        }
        public string N0BelegNr
        {
            get { return "@N0BelegNr"; }
        }
        public string N0DesAdvBelegNr
        {
            get { return "@N0DesAdvBelegNr"; }
        }
        public string BestellNr
        {
            get { return "@BestellNr"; }
        }
        public string BpagBestellNr
        {
            get { return "@BpagBestellNr"; }
        }
        public string BpagLfdNr
        {
            get { return "@BpagLfdNr"; }
        }
        public string WpagBestellNr
        {
            get { return "@WpagBestellNr"; }
        }
        public string WpagLfdNr
        {
            get { return "@WpagLfdNr"; }
        }
        public string KeyWkop
        {
            get { return "@KeyWkop"; }
        }
        public string KeyWpar
        {
            get { return "@KeyWpar"; }
        }

        public string KeyDadk
        {
            get { return "@KeyDadk"; }
        }

        public void Initialisiere(AnbAuftragsauswahlFilterParameter filter, bool iposVedes)
        {
            _AuftragsauswahlFilter = filter;
            _IposVedes = iposVedes;
        }

        public string ErstelleAnbFilterOffenenDisposNachBestellnummer(IList<AnbAusgewaehltePosition> positionen)
        {
            string whereStatement = string.Empty;

            for (int i = 0; i < positionen.Count; i++ )
            {
                whereStatement += i != 0 ? "\r\n   OR " : "\r\n   AND (";
                whereStatement += "(bpag_bestnr = " + string.Format(" {0}{1} ", BpagBestellNr, i);
                whereStatement += "AND bpag_lfd_nr = " + string.Format(" {0}{1} )", BpagLfdNr, i);
            }

            if (!String.IsNullOrEmpty(whereStatement))
            {
                whereStatement += ")";
            }

            return whereStatement;
        }

        public string ErstelleAnbFilterWareneingangNachBestellnummer(IList<AnbAusgewaehltePosition> positionen)
        {
            string whereStatement = string.Empty;

            for (int i = 0; i < positionen.Count; i++)
            {
                whereStatement += i != 0 ? "\r\n   OR " : "\r\n   AND (";
                whereStatement += "(wpag_bestnr = " + string.Format(" {0}{1} ", WpagBestellNr, i);
                whereStatement += "AND wpag_lfd_nr = " + string.Format(" {0}{1} )", WpagLfdNr, i);
            }

            if (!String.IsNullOrEmpty(whereStatement))
            {
                whereStatement += ")";
            }

            return whereStatement;
        }

        public string ErstelleAnbFilterOffenenDisposNachWeNummer(IList<AnbAusgewaehltePosition> positionen)
        {
            string whereStatement = string.Empty;

            for (int i = 0; i < positionen.Count; i++)
            {
                whereStatement += i != 0 ? "\r\n   OR " : "\r\n   AND (";
                // Each term first requires a row without an order number or line. The term is then
                // narrowed by one of the branches below.
                whereStatement += "(bpag_bestnr IS NULL AND bpag_lfd_nr IS NULL ";

                // Article group takes precedence over order number. If neither is set, the "("
                // opened above is closed without further narrowing.
                if (positionen[i].KeyAgru > 0)
                {
                    whereStatement += "AND agru_key_agru = " + string.Format(" {0}{1} )", KeyAgru, i);
                }
                else if (positionen[i].BestellNr > 0 && positionen[i].LaufendeNr > 0)
                {
                    whereStatement += "AND bpag_bestnr = " + string.Format(" {0}{1} ", BpagBestellNr, i);
                    whereStatement += "AND bpag_lfd_nr = " + string.Format(" {0}{1} )", BpagLfdNr, i);
                }
                else
                {
                    whereStatement += ")";
                }
            }

            if (!String.IsNullOrEmpty(whereStatement))
            {
                whereStatement += ")";
            }

            return whereStatement;
        }

        public string ErstelleAnbFilterWareneingangNachWeNummer(IList<AnbAusgewaehltePosition> positionen)
        {
            // The index i must match the counter in ErstelleFuerPostionenOhneAuftrag, which
            // creates only the parameters each branch refers to.
            string whereStatement = string.Empty;

            for (int i = 0; i < positionen.Count; i++)
            {
                whereStatement += i != 0 ? "\r\n   OR " : "\r\n   AND (";

                // The three branches are mutually exclusive, checked in order: article group, then
                // order and line number, then the goods receipt key pair. A position matching none
                // adds a condition that is never true.
                if (positionen[i].KeyAgru > 0)
                {
                    whereStatement += "agru_key_agru = " + string.Format(" {0}{1} ", KeyAgru, i);
                }
                else if (positionen[i].BestellNr > 0 && positionen[i].LaufendeNr > 0)
                {
                    whereStatement += "(wpag_bestnr = " + string.Format(" {0}{1} ", WpagBestellNr, i);
                    whereStatement += "AND wpag_lfd_nr = " + string.Format(" {0}{1} )", WpagLfdNr, i);
                }
                else if (positionen[i].KeyWkop > 0 && positionen[i].KeyWpar > 0)
                {
                    whereStatement += "(wpag_key_wkop = " + string.Format(" {0}{1} ", KeyWkop, i);
                    whereStatement += "AND wpag_key_wpar = " + string.Format(" {0}{1} )", KeyWpar, i);
                }
                else
                {
                    // A position with no usable key still needs a term after the AND or OR just
                    // written. Without it the SQL would be malformed.
                    whereStatement += "1 = 0 ";
                }
            }

            if (!String.IsNullOrEmpty(whereStatement))
            {
                whereStatement += ")";
            }
            return whereStatement;
        }

        public string ErstelleAnbPositionenDesAdvFilter(IList<AnbAusgewaehltePosition> positionen)
        {
            // With no positions, no DesAdv condition is added at all. An empty OR group would not
            // be valid SQL.
            if (!positionen.Any())
            {
                return string.Empty;
            }

            // Only DesAdv lines with no order reference are kept. These rows are then limited to
            // the selected DesAdv keys.
            var whereStatement = "\r\n   AND dadp_bestnr IS NULL AND dadp_best_lfd_nr IS NULL";

            for (int i = 0; i < positionen.Count; i++)
            {
                // Two positions give "AND ((dadp_key_dadk =  @KeyDadk0 OR dadp_key_dadk =
                // @KeyDadk1)". The ")" after the loop closes only the inner group.
                whereStatement += i != 0 ? "\r\n   OR " : "\r\n   AND ((";
                whereStatement += "dadp_key_dadk = " + string.Format(" {0}{1}", KeyDadk, i);
            }
            whereStatement += ")";

            // The date conditions are appended after the OR terms are grouped. They therefore
            // apply to every position, and the outer closing parenthesis comes after them.
            if (_AuftragsauswahlFilter != null && _AuftragsauswahlFilter.LieferterminVon != null)
            {
                whereStatement = _ErweitereFilterUm(whereStatement, "dadk_lieferdatum", LieferterminVon, Operator.GroesserGleich);
            }

            if (_AuftragsauswahlFilter != null && _AuftragsauswahlFilter.LieferterminBis != null)
            {
                whereStatement = _ErweitereFilterUm(whereStatement, "dadk_lieferdatum", LieferterminBis, Operator.KleinerGleich);
            }

            if (!String.IsNullOrEmpty(whereStatement))
            {
                whereStatement += ")";
            }
            return whereStatement;
        }

        /// <summary>
        /// Appends the supplier test last. ErstelleDesAdvFilter relies on that order when it
        /// rewrites this condition.
        /// </summary>
        public string ErstelleArtikelFilter()
        {
            var filter = _ErstelleArtikelFilterbasis();
            if (_AuftragsauswahlFilter.KeyLief > 0)
            {
                filter += string.Format("\r\n  AND agru_key_lief = {0}", KeyLief);
            }
            return filter;
        }

        /// <summary>
        /// The shared base for the article, goods-receipt and open-order filters. The supplier test
        /// is left out so that each caller can apply its own form of it.
        /// </summary>
        private string _ErstelleArtikelFilterbasis()
        {
            string filter = "  AND agru_mandant = @Mandant";
            if (_AuftragsauswahlFilter.KeyAgru > 0)
            {
                filter = _ErweitereFilterUm(filter, "agru_key_agru", KeyAgru, Operator.Gleich);
            }
            if (_AuftragsauswahlFilter.KeySaison > 0)
            {
                filter = _ErweitereFilterUm(filter, "agru_key_saison", KeySaison, Operator.Gleich);
            }
            if (!string.IsNullOrEmpty(_AuftragsauswahlFilter.Modell))
            {
                // agru_libez is compared with LIKE. The matching parameter value is prepared for
                // pattern search in AnbPositionsParameterErsteller.
                filter = _ErweitereFilterUm(filter, "agru_libez", Modell, Operator.Like);
            }
            if (!string.IsNullOrEmpty(_AuftragsauswahlFilter.Bestellnummer))
            {
                filter = _ErstelleBestellNrFilter(filter);
            }
            return filter;
        }

        /// <summary>
        /// Starts from the standard filter, then adds the disposition season on
        /// bebw_key_saison_dispo, the document number search, optionally only open DesAdv lines,
        /// and the branch. KeyFili is tested for null here.
        /// </summary>
        public string ErstelleWeFilter()
        {
            string filterWe = _ErstelleStandardFilterFuer();

            if (_AuftragsauswahlFilter.KeyDisposaison > 0)
            {
                filterWe = _ErweitereFilterUm(filterWe, "bebw_key_saison_dispo", KeyDisposaison, Operator.Gleich);
            }

            if (!String.IsNullOrEmpty(_AuftragsauswahlFilter.Belegnummer))
            {
                filterWe = _ErstelleBelegnummerFilterFuerWe(filterWe);
            }

            if (_AuftragsauswahlFilter.NurOffeneDesAdvAnzeigen)
            {
                filterWe = _ErzeugeFilterNurOffeneDesAdv(filterWe);
            }
            if (_AuftragsauswahlFilter.KeyFili != null)
            {
                filterWe = _ErweitereFilterUm(filterWe, "wpag_key_fili", KeyFili, Operator.Gleich);
            }
            return filterWe;
        }

        private string _ErzeugeFilterNurOffeneDesAdv(string filterWe)
        {
            // The status limit is written as a numeric literal, not as a parameter. Requiring
            // dadp_key_dadk keeps only rows that have a DesAdv line.
            filterWe += "\r\n  AND dadp_key_dadk IS NOT NULL AND dadp_status <= " + (byte) AnbPositionsStatus.EinlagerungDurchgefuehrt;
            return filterWe;
        }

        /// <summary>
        /// Same as ErstelleWeFilter, but the season is checked on bkop_key_saison and the branch on
        /// bpag_key_fili. It has no DesAdv-only option.
        /// </summary>
        public string ErstelleDispoFilter()
        {
            string filterDispo = _ErstelleStandardFilterFuer();
            if (_AuftragsauswahlFilter.KeyDisposaison > 0)
            {
                filterDispo = _ErweitereFilterUm(filterDispo, "bkop_key_saison", KeyDisposaison, Operator.Gleich);
            }

            if (!String.IsNullOrEmpty(_AuftragsauswahlFilter.Belegnummer))
            {
                filterDispo = _ErstelleBelegnummerFilterFuerDispo(filterDispo);
            }
            if (_AuftragsauswahlFilter.KeyFili != null)
            {
                filterDispo = _ErweitereFilterUm(filterDispo, "bpag_key_fili", KeyFili, Operator.Gleich);
            }
            return filterDispo;
        }

        public string ErstelleDesAdvFilter()
        {
            // Reuses the article filter and rewrites its text for the DesAdv tables, so the column
            // names below must match exactly.
            var whereStatement = "\r\n" + ErstelleArtikelFilter();

            if (whereStatement.Contains("agru_key_lief"))
            {
                // The supplier test is the last line of the article filter, so the appended ")"
                // closes the parenthesis opened by the replacement. The result is "AND
                // (ISNULL(agru_key_lief, dadk_key_lief) = @KeyLief OR dadk_key_lief = @KeyLief)".
                whereStatement = whereStatement.Replace("agru_key_lief", "(ISNULL(agru_key_lief, dadk_key_lief)") + "\r\n    OR dadk_key_lief = @KeyLief)";
            }

            // The client condition moves to the DesAdv position table. The parameter name @Mandant
            // stays the same.
            whereStatement = whereStatement.Replace("agru_mandant", "dadp_mandant");


            if (!String.IsNullOrEmpty(_AuftragsauswahlFilter.Belegnummer))
            {
                whereStatement = _ErstelleBelegnummerFilterFuerDesAdv(whereStatement);
            }

            if (_AuftragsauswahlFilter.NurOffeneDesAdvAnzeigen)
            {
                whereStatement += "\r\n   AND dadp_status <= " + (byte) AnbPositionsStatus.EinlagerungDurchgefuehrt;
            }

            if (_AuftragsauswahlFilter.KeyFili != null)
            {
                whereStatement = _ErweitereFilterUm(whereStatement, "dadk_key_fili", KeyFili, Operator.Gleich);
            }

            if (_AuftragsauswahlFilter != null && _AuftragsauswahlFilter.LieferterminVon != null)
            {
                whereStatement = _ErweitereFilterUm(whereStatement, "dadk_lieferdatum", LieferterminVon, Operator.GroesserGleich);
            }

            if (_AuftragsauswahlFilter != null && _AuftragsauswahlFilter.LieferterminBis != null)
            {
                whereStatement = _ErweitereFilterUm(whereStatement, "dadk_lieferdatum", LieferterminBis, Operator.KleinerGleich);
            }

            return whereStatement;
        }

        /// <summary>
        /// The leading line break separates the fragment from the query text it is appended to.
        /// Delivery dates are checked against bpag_liefzeit, and status against bpar_statusWE.
        /// </summary>
        private string _ErstelleStandardFilterFuer()
        {
            string filter = string.Empty;
            filter += "\r\n" + _ErstelleArtikelFilterbasis();

            if (_AuftragsauswahlFilter.KeyLief > 0)
            {
                // Each KeyLief placeholder becomes the same @KeyLief, so one parameter covers both
                // the article supplier and the order supplier.
                filter += string.Format("\r\n  AND (agru_key_lief = {0} OR bkop_key_lief = {0})", KeyLief);
            }

            if (_AuftragsauswahlFilter.LieferterminVon != null)
            {
                filter = _ErweitereFilterUm(filter, "bpag_liefzeit",LieferterminVon, Operator.GroesserGleich);
            }

            if (_AuftragsauswahlFilter.LieferterminBis != null)
            {
                filter = _ErweitereFilterUm(filter, "bpag_liefzeit", LieferterminBis, Operator.KleinerGleich);
            }
            if (_AuftragsauswahlFilter.Status != null)
            {
                filter = _ErweitereFilterUm(filter, "bpar_statusWE", Status, Operator.Gleich);
            }

            if (_AuftragsauswahlFilter.NurStatusUngeprueft)
            {
                // Keeps rows whose bpag_geprueft was never set. Rows marked by
                // AnbGeprueftStatusAktualisierer, which stores GETDATE() there, therefore drop
                // out.
                filter += "\r\n  AND ISNULL(bpag_geprueft, 0) = 0";
            }
            return filter;
        }

        private string _ErstelleBelegnummerFilterFuerDesAdv(string filterDesAdv)
        {
            // All three DesAdv columns use the @N0 name, so they are compared as Unicode.
            var statement = filterDesAdv + "\r\n  AND (dadp_lieferscheinnummer LIKE @N0DesAdvBelegNr " +
                               "\r\n    OR dadp_paketnummer LIKE @N0DesAdvBelegNr " +
                               "\r\n    OR dadp_referenznummer LIKE @N0DesAdvBelegNr)";

            return statement;
        }

        private string _ErstelleBelegnummerFilterFuerDispo(string filterDispo)
        {
            // Order columns use @BelegNr (ANSI) and DesAdv columns use @N0BelegNr (Unicode). Both
            // parameters carry the same search value.
            var statement = filterDispo + "\r\n  AND (bkop_auftragsnr LIKE @BelegNr " +
                               "\r\n    OR bkop_auftrag_Lief LIKE @BelegNr " +
                               "\r\n    OR dadp_lieferscheinnummer LIKE @N0BelegNr " +
                               "\r\n    OR dadp_paketnummer LIKE @N0BelegNr " +
                               "\r\n    OR dadp_referenznummer LIKE @N0BelegNr)";

            return statement;
        }

        private string _ErstelleBelegnummerFilterFuerWe(string filterWe)
        {
            var statement = filterWe +
                               "\r\n  AND (bkop_auftragsnr LIKE @BelegNr " +
                               "\r\n    OR bkop_auftrag_Lief LIKE @BelegNr " +
                               "\r\n    OR wkop_lieferschein_Lief LIKE @BelegNr " +
                               "\r\n    OR dadp_lieferscheinnummer LIKE @N0BelegNr " +
                               "\r\n    OR dadp_paketnummer LIKE @N0BelegNr " +
                               "\r\n    OR wkop_Rechn_Nr LIKE @BelegNr " +
                               "\r\n    OR dadp_referenznummer LIKE @N0BelegNr)";

            return statement;
        }
        
        /// <summary>
        /// Despite its parameter name, this extends the article filter. The VEDES attribute column
        /// is searched only when the flag from Initialisiere is set.
        /// </summary>
        private string _ErstelleBestellNrFilter(string filterWe)
        {
           var statement = !_IposVedes 
               ? filterWe + "\r\n  AND (aaus_lianr_bereinigt LIKE @BestellNr " +
                              "\r\n    OR aaus_OrderNr_bereinigt LIKE @BestellNr)" 
               : filterWe + "\r\n  AND (aaus_lianr_bereinigt LIKE @BestellNr " +
                              "\r\n    OR aaus_OrderNr_bereinigt LIKE @BestellNr" +
                              "\r\n    OR attr_vedes_lieferantenanr LIKE @BestellNr)";

            return statement;
        }

        private string _ErweitereFilterUm(string filter, string feld, string wert, string operatror)
        {
            var op = string.Format(" {0} ", operatror);
            return filter + "\r\n  AND " + feld + op + wert;
        }
    }
}
