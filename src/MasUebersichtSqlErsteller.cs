/*
 * Builds the SQL for an article overview on top of SqlErsteller. Erstelle first replaces the list
 * definitions with ones derived from the settings, then hands over to the base build. Two
 * overrides hook into that build. _ErstellePlatzhalterFeldListe prunes and completes the field
 * list, then rewrites the placeholder names in the base result into real column expressions or
 * typed zero constants. _ErstellePlatzhalterJoin derives the needed tables from the fields and
 * appends their joins. Both overrides share _FeldListe, TabellenListe and the placeholder strings
 * with the base class.
 */
#region

using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using System.Collections.Generic;
using System.Linq;
using Einstellungen = GlobaleDefinitionen.Einstellungenverwaltung;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class MasUebersichtSqlErsteller : SqlErsteller, IMasUebersichtSqlErsteller
    {
        /// <summary>
        /// Passes everything unchanged to the base; Erstelle later overwrites the list definitions
        /// given here.
        /// </summary>
        public MasUebersichtSqlErsteller(MasListenDefinitionen listenDefinitionen,
                                         FilterJoinsMasArtikelUebersicht filterJoins, bool istDieDbVerschluesselt)
            : base(listenDefinitionen, filterJoins, istDieDbVerschluesselt)
        {
        }

        /// <summary>
        /// _ListenDefinitionen is replaced before base.Erstelle runs, so the base build sees
        /// definitions made from the current settings. The listenDefinitionen argument is forwarded
        /// untouched. A null einstellungen throws at the ToList call.
        /// </summary>
        public void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter, IList<Einstellungen.Aein> einstellungen, ArtikellistenDefinitionen listenDefinitionen)
        {
            var masListenDefinitionen = new MasListenDefinitionen(einstellungen);
            _ListenDefinitionen = masListenDefinitionen;

            var filterergebnisListe = masListenDefinitionen.ErstelleFilterErgenisseAus(einstellungen.ToList());

            base.Erstelle(parameter, filter, filterergebnisListe, listenDefinitionen);
        }

        /// <summary>
        /// The field list is adjusted before the base call. The string the base call leaves in
        /// PlatzhalterFeldListe is rewritten afterwards.
        /// </summary>
        protected override void _ErstellePlatzhalterFeldListe()
        {
            _EntferneFelderFuerMarkplaetze();
            _FuegeFelderFuerPreiseHinZu();
            _FuegeFelderFuerMengenHinZu();
            _FuegeFelderFuerRetourenquoteHinZu();

            base._ErstellePlatzhalterFeldListe();

            // Each Replace changes every occurrence anywhere in the string, not only whole field
            // names, so a key that also appears inside another name alters that name too. Lief and
            // LiefBevorzugt both read from the lief table under the aliases lief_l and
            // lief_bevorzugt. The bevorzugt columns get their own output names so they do not
            // clash with lief_lief and lief_kurz. Price, quantity and online figures come back as
            // typed zeros under their own names.
            PlatzhalterFeldListe = PlatzhalterFeldListe
                .Replace("AbsaSucheAnzeigeText", "absa_bez")
                .Replace("AgesSucheAnzeigeText", "ages_bez")
                .Replace("BranSucheAnzeigeText", "bran_bez")
                .Replace("ErleSucheAnzeigeText", "erle_bez")
                .Replace("FarbSucheAnzeigeText", "farb_bez")
                .Replace("WeitSucheAnzeigeText", "weit_bez")
                .Replace("FkatSucheAnzeigeText", "fkat_bez")
                .Replace("FerlSucheAnzeigeText", "ferl_bez")
                .Replace("FhptSucheAnzeigeText", "fhpt_bez")
                .Replace("FuntSucheAnzeigeText", "funt_bez")
                .Replace("FormSucheAnzeigeText", "form_bez")
                .Replace("FuttSucheAnzeigeText", "futt_bez")
                .Replace("LageSucheAnzeigeText", "lage_bez")
                .Replace("LiefSucheAnzeigeText", "lief_l.lief_lief as lief_lief, lief_l.lief_kurz as lief_kurz")
                .Replace("LiefBevorzugtSucheAnzeigeText", "lief_bevorzugt.lief_lief as lief_lief_bevorzugt, lief_bevorzugt.lief_kurz as lief_kurz_bevorzugt")
                .Replace("MatrSucheAnzeigeText", "matr_bez")
                .Replace("RisiSucheAnzeigeText", "risi_bez")
                .Replace("SaisSucheAnzeigeText", "sais_saison, sais_bez")
                .Replace("SohlSucheAnzeigeText", "sohl_bez")
                .Replace("TrmkSucheAnzeigeText", "trmk_bez")
                .Replace("WgruSucheAnzeigeText", "wgru_bez")
                .Replace("AnlaSucheAnzeigeText", "anla_anla, anla_bez")
                .Replace("BreiSucheAnzeigeText", "brei_brei, brei_bez")
                .Replace("EinlSucheAnzeigeText", "einl_einl, einl_bez")
                .Replace("HochSucheAnzeigeText", "hoch_hoch, hoch_bez")
                .Replace("OfarSucheAnzeigeText", "ofar_ofar, ofar_bez")
                .Replace("OkatSucheAnzeigeText", "okat_okat, okat_bez")
                .Replace("OmatSucheAnzeigeText", "omat_omat, omat_bez")
                .Replace("TiefSucheAnzeigeText", "tief_tief, tief_bez")
                .Replace("WassSucheAnzeigeText", "wass_wass, wass_bez")
                .Replace("VersSucheAnzeigeText", "vers_vers, vers_bez")
                .Replace("FehlerAnzeigeText", "'' AS FehlerAnzeigeText")
                .Replace("EkBrutto", "CONVERT(NUMERIC(11,2), 0.0) AS EkBrutto")
                .Replace("EkNetto", "CONVERT(NUMERIC(11,2), 0.0) AS EkNetto")
                .Replace("VkSoll", "CONVERT(NUMERIC(11,2), 0.0) AS VkSoll")
                .Replace("VkRedu", "CONVERT(NUMERIC(11,2), 0.0) AS VkRedu")
                .Replace("VkEmpf", "CONVERT(NUMERIC(11,2), 0.0) AS VkEmpf")
                .Replace("Dispo", "CONVERT(INT, 0) AS Dispo")
                .SafeReplace("Umsatz", "CONVERT(INT, 0) AS Umsatz", true)
                .SafeReplace("UmsatzPlus", "CONVERT(INT, 0) AS UmsatzPlus", true)
                .Replace("Bestand", "CONVERT(INT, 0) AS Bestand")
                .Replace("OnlineVerkauf", "CONVERT(INT, 0) AS OnlineVerkauf")
                .Replace("OnlineRuecknahme", "CONVERT(INT, 0) AS OnlineRuecknahme")
                .Replace("OnlineRetourenquote", "CONVERT(NUMERIC(11,2), 0.0) AS OnlineRetourenquote")
                .Replace("agru_memo", "CONVERT(NVARCHAR(2000), agru_memo) AS 'agru_memo'")
                .Replace("NaenSucheAnzeigeText", "naen_naen, naen_bez")
                .Replace("NamaSucheAnzeigeText", "nama_nama, nama_bez")
                .Replace("NaplSucheAnzeigeText", "napl_napl, napl_bez")
                .Replace("NaprSucheAnzeigeText", "napr_napr, napr_bez")
                .Replace("NaveSucheAnzeigeText", "nave_nave, nave_bez")
                .Replace("KondSucheAnzeigeText", "kond_kond, kond_bez")
                .Replace("StkzSucheAnzeigeText", "stkz_stkz, stkz_bez")
                .Replace("ServSucheAnzeigeText", "serv_serv, serv_bez")
                .Replace("VartSucheAnzeigeText", "vart_vart, vart_bez")
                .Replace("lief_mbw", "lief_l.lief_mbw as lief_mbw")
                .Replace("LandIsoSucheAnzeigeText", "agru_ursprungsland, liso_land_bez");
        }

        /// <summary>
        /// ToList makes a new list, so the removal never touches the list object _FeldListe held
        /// before. Afterwards _FeldListe points at the filtered copy.
        /// </summary>
        private void _EntferneFelderFuerMarkplaetze()
        {
            var neueMasFelderAuflistung = _FeldListe.ToList();
            neueMasFelderAuflistung.RemoveAll(_Markplaetze);

            _FeldListe = neueMasFelderAuflistung;
        }

        private bool _Markplaetze(string feld)
        {
            // Case-insensitive prefix test; for example "MAPL_Preis" is removed as well as
            // "mapl_preis".
            return feld.ToLower().StartsWith("mapl_");
        }

        /// <summary>
        /// The five price fields are all or nothing. If any one is present, the missing ones are
        /// appended in this fixed order, and existing entries are not duplicated. For example, a
        /// list holding only VkSoll gains EkBrutto, EkNetto, VkRedu and VkEmpf. With none of the
        /// five present, the list stays as it is.
        /// </summary>
        private void _FuegeFelderFuerPreiseHinZu()
        {
            var enthaltePreisFelder = _FeldListe.Contains("EkBrutto") ||
                _FeldListe.Contains("EkNetto") ||
                _FeldListe.Contains("VkSoll") ||
                _FeldListe.Contains("VkRedu") ||
                _FeldListe.Contains("VkEmpf");
            if (enthaltePreisFelder == false) return;

            if (_FeldListe.Contains("EkBrutto") == false) _FeldListe.Add("EkBrutto");
            if (_FeldListe.Contains("EkNetto") == false) _FeldListe.Add("EkNetto");
            if (_FeldListe.Contains("VkSoll") == false) _FeldListe.Add("VkSoll");
            if (_FeldListe.Contains("VkRedu") == false) _FeldListe.Add("VkRedu");
            if (_FeldListe.Contains("VkEmpf") == false) _FeldListe.Add("VkEmpf");
        }

        /// <summary>
        /// Dispo, Umsatz and Bestand form one group in the same way. UmsatzPlus neither triggers
        /// the group nor is added by it, since Contains matches whole entries only.
        /// </summary>
        private void _FuegeFelderFuerMengenHinZu()
        {
            var enthaltMengenFelder = _FeldListe.Contains("Dispo") ||
                _FeldListe.Contains("Umsatz") ||
                _FeldListe.Contains("Bestand");

            if (enthaltMengenFelder == false) return;

            if (_FeldListe.Contains("Dispo") == false) _FeldListe.Add("Dispo");
            if (_FeldListe.Contains("Umsatz") == false) _FeldListe.Add("Umsatz");
            if (_FeldListe.Contains("Bestand") == false) _FeldListe.Add("Bestand");
        }

        /// <summary>
        /// The link only runs one way. OnlineRetourenquote pulls in OnlineVerkauf and
        /// OnlineRuecknahme, but either of those alone adds nothing.
        /// </summary>
        private void _FuegeFelderFuerRetourenquoteHinZu()
        {
            if (_FeldListe.Contains("OnlineRetourenquote") == false) return;

            if (_FeldListe.Contains("OnlineVerkauf") == false) _FeldListe.Add("OnlineVerkauf");
            if (_FeldListe.Contains("OnlineRuecknahme") == false) _FeldListe.Add("OnlineRuecknahme");
        }

        protected override void _ErstellePlatzhalterJoin()
        {
            // With an empty TabellenListe on entry, nothing is added, not even tables the fields
            // would require, and PlatzhalterJoin stays unchanged.
            if (TabellenListe.Any() == false) return;

            // Distinct keeps a field that occurs twice from being looked up twice.
            var feldListe = _FeldListe.Distinct();
            foreach (var feld in feldListe)
            {
                _FuegeTableHinzuFuer(feld);
            }

            // agru and then aaus are appended first, so their joins come ahead of every other
            // table's join. Several of the tables added by _FuegeTableHinzuFuer are listed after
            // aaus or attr.
            PlatzhalterJoin += _HoleJoinWhenVorhanden("agru");
            PlatzhalterJoin += _HoleJoinWhenVorhanden("aaus");

            // The exclusion is case-insensitive, so AGRU or Aaus entries are not joined a second
            // time. Distinct itself compares case-sensitively.
            var joinAuflistung = TabellenListe
                .Distinct()
                .Where(x => x.ToUpper() != "AGRU" && x.ToUpper() != "AAUS");

            foreach (var tabelle in joinAuflistung)
            {
                PlatzhalterJoin += _HoleJoinWhenVorhanden(tabelle);
            }
        }

        /// <summary>
        /// Each placeholder maps to the tables it needs, with the tables it is reached through
        /// listed first. For example, FuntSucheAnzeigeText yields fkat, ferl, fhpt, funt. Both lief
        /// placeholders add the same single lief entry. A field with no case here adds no table.
        /// </summary>
        private void _FuegeTableHinzuFuer(string feld)
        {
            switch (feld)
            {
                case "AbsaSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "absa");
                    break;
                case "AgesSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "ages");
                    break;
                case "BranSucheAnzeigeText":
                    _FuegeTabelleHinzu("bran");
                    break;
                case "ErleSucheAnzeigeText":
                    _FuegeTabelleHinzu("erle");
                    break;
                case "FarbSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "farb");
                    break;
                case "FkatSucheAnzeigeText":
                    _FuegeTabelleHinzu("fkat");
                    break;
                case "FerlSucheAnzeigeText":
                    _FuegeTabelleHinzu("fkat", "ferl");
                    break;
                case "FhptSucheAnzeigeText":
                    _FuegeTabelleHinzu("fkat", "ferl", "fhpt");
                    break;
                case "FuntSucheAnzeigeText":
                    _FuegeTabelleHinzu("fkat", "ferl", "fhpt", "funt");
                    break;
                case "FormSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "form");
                    break;
                case "FuttSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "futt");
                    break;
                case "LageSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "lage");
                    break;
                case "LiefSucheAnzeigeText":
                    _FuegeTabelleHinzu("lief");
                    break;
                case "LiefBevorzugtSucheAnzeigeText":
                    _FuegeTabelleHinzu("lief");
                    break;
                case "MatrSucheAnzeigeText":
                    _FuegeTabelleHinzu("matr");
                    break;
                case "AnlaSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "anla");
                    break;
                case "BreiSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "brei");
                    break;
                case "EinlSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "einl");
                    break;
                case "HochSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "hoch");
                    break;
                case "NaenSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "naen");
                    break;
                case "NamaSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "nama");
                    break;
                case "NaplSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "napl");
                    break;
                case "NaprSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "napr");
                    break;
                case "NaveSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "nave");
                    break;
                case "KondSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "kond");
                    break;
                case "StkzSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "stkz");
                    break;
                case "OfarSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "ofar");
                    break;
                case "OkatSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "okat");
                    break;
                case "OmatSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "omat");
                    break;
                case "TiefSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "tief");
                    break;
                case "WassSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "wass");
                    break;
                case "VersSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "vers");
                    break;
                case "RisiSucheAnzeigeText":
                    _FuegeTabelleHinzu("risi");
                    break;
                case "SaisSucheAnzeigeText":
                    _FuegeTabelleHinzu("sais");
                    break;
                case "LandIsoSucheAnzeigeText":
                    _FuegeTabelleHinzu("liso");
                    break;
                case "SohlSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "sohl");
                    break;
                case "TrmkSucheAnzeigeText":
                    _FuegeTabelleHinzu("trmk");
                    break;
                case "WeitSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "weit");
                    break;
                case "WgruSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "wgru");
                    break;
                case "ServSucheAnzeigeText":
                    _FuegeTabelleHinzu("aaus", "serv");
                    break;
                case "VartSucheAnzeigeText":
                    _FuegeTabelleHinzu("attr", "vart");
                    break;
            }
        }

        private void _FuegeTabelleHinzu(params string[] tabellen)
        {
            // Where is evaluated lazily while the loop adds entries, so each table is checked
            // against the list as it stands at that moment. A name given twice in one call, such
            // as ("attr", "attr"), is therefore added once. Comparison is case-sensitive, and the
            // given order is kept.
            var fuegeListeHinzu = tabellen.Where(tabelle => TabellenListe.Contains(tabelle) == false);

            foreach (var tabelle in fuegeListeHinzu)
            {
                TabellenListe.Add(tabelle);
            }
        }
    }
}
