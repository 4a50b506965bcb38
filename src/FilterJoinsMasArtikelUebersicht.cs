/*
 * Maps short table prefixes to SQL JOIN fragments that attach lookup tables to an article query
 * whose base table is agru. The class is itself a Dictionary<string, string>, filled once by the
 * constructor, so a caller looks up a prefix and splices the returned text into a FROM clause.
 * Most fragments match on agru_mandant plus an agru_ column. Many also read aaus_ or attr_
 * columns, so they only work when the aaus and attr joins come earlier in the same SQL.
 */
using System.Collections.Generic;

namespace ElvoNex.Datenzugriff
{
    public class FilterJoinsMasArtikelUebersicht : Dictionary<string, string>
    {
        #region Konstanten

        /// <summary>
        /// This is the only inner join, so agru rows without a matching aaus row drop out of the
        /// result. Every fragment begins and ends with a line break, so fragments that are
        /// concatenated stay on separate lines.
        /// </summary>
        private const string _AausJoin = @"
JOIN dbo.aaus
    ON aaus_mandant  = agru_mandant
   AND aaus_key_agru = agru_key_agru
";

        /// <summary>
        /// As a LEFT JOIN this keeps the article row when no wgru row matches, and the wgru columns
        /// are then NULL. The same holds for every fragment below.
        /// </summary>
        private const string _WgruJoin = @"
LEFT JOIN dbo.wgru
    ON wgru_mandant  = agru_mandant
   AND wgru_warengrp = agru_warengrp
";

        /// <summary>
        /// This matches on aaus_farbe, so it is valid only in SQL that already contains the aaus
        /// join. The weit, matr, form, absa, sohl, lage and futt fragments depend on aaus in the
        /// same way.
        /// </summary>
        private const string _FarbJoin = @"
LEFT JOIN dbo.farb
    ON farb_mandant = agru_mandant
   AND farb_farbe   = aaus_farbe
";

        private const string _WeitJoin = @"
LEFT JOIN dbo.weit
    ON weit_mandant = agru_mandant
   AND weit_weite   = aaus_weite
";

        private const string _TrmkJoin = @"
LEFT JOIN dbo.trmk
    ON trmk_mandant   = agru_mandant
   AND trmk_trademark = agru_trademark
";

        /// <summary>
        /// The same table is joined twice, as lief_l through agru_key_lief and as lief_bevorzugt
        /// through agru_key_lief_bevorzugt. Because both copies share column names, selected or
        /// filtered lief columns must carry one of these aliases.
        /// </summary>
        private const string _LiefJoin = @"
LEFT JOIN dbo.lief AS lief_l
  ON lief_l.lief_mandant  = agru_mandant   
 AND lief_l.lief_key_lief = agru_key_lief
LEFT JOIN dbo.lief AS lief_bevorzugt
  ON lief_bevorzugt.lief_mandant = agru_mandant
 AND lief_bevorzugt.lief_key_lief = agru_key_lief_bevorzugt
";

        private const string _SaisJoin = @"
LEFT JOIN dbo.sais
    ON sais_mandant    = agru_mandant   
   AND sais_key_saison = agru_key_saison
";

        /// <summary>
        /// The fkat, ferl, fhpt and funt fragments form a key hierarchy with no mandant condition.
        /// Each level adds one more key column, so a funt row matches only when agru_fkat,
        /// agru_ferl, agru_fhpt and agru_funt all agree with it.
        /// </summary>
        private const string _FkatJoin = @"
LEFT JOIN dbo.fkat
    ON fkat_fkat = agru_fkat 
";

        private const string _FerlJoin = @"
LEFT JOIN dbo.ferl
    ON ferl_fkat = agru_fkat 
   AND ferl_ferl = agru_ferl 
";

        private const string _FhptJoin = @"
LEFT JOIN dbo.fhpt
    ON fhpt_fkat = agru_fkat 
   AND fhpt_ferl = agru_ferl 
   AND fhpt_fhpt = agru_fhpt 
";

        private const string _FuntJoin = @"
LEFT JOIN dbo.funt
    ON funt_fkat = agru_fkat 
   AND funt_ferl = agru_ferl 
   AND funt_fhpt = agru_fhpt 
   AND funt_funt = agru_funt
";

        private const string _BranJoin = @"
LEFT JOIN dbo.bran
    ON bran_mandant = agru_mandant
   AND bran_branche = agru_branche
";

        private const string _RisiJoin = @"
LEFT JOIN dbo.risi
    ON risi_mandant = agru_mandant
   AND risi_risiko  = agru_risiko
";

        private const string _MatrJoin = @"
LEFT JOIN dbo.matr
    ON matr_mandant = agru_mandant
   AND matr_matr    = aaus_matr
";

        private const string _FormJoin = @"
LEFT JOIN dbo.form
    ON form_mandant = agru_mandant
   AND form_form    = aaus_form
";

        private const string _AbsaJoin = @"
LEFT JOIN dbo.absa
    ON absa_mandant = agru_mandant
   AND absa_absa    = aaus_absa
";

        private const string _ErleJoin = @"
LEFT JOIN dbo.erle
    ON erle_mandant  = agru_mandant
   AND erle_erlebnis = agru_erlebnis
";

        private const string _SohlJoin = @"
LEFT JOIN dbo.sohl
    ON sohl_mandant = agru_mandant
   AND sohl_sohle   = aaus_sohle
";

        private const string _LageJoin = @"
LEFT JOIN dbo.lage
    ON lage_mandant    = agru_mandant
   AND lage_lagerplatz = aaus_lagerplatz
";

        /// <summary>
        /// This matches on both the agru key and aaus_key_aaus, so the aaus join must come first.
        /// The fragments from ages through vart read attr_ columns and therefore need this join in
        /// the query.
        /// </summary>
        private const string _AttrJoin = @"
LEFT JOIN dbo.attr
    ON attr_mandant  = agru_mandant
   AND attr_key_agru = agru_key_agru
   AND attr_key_aaus = aaus_key_aaus
";

        /// <summary>
        /// This single entry adds two joins, and bkop is reached through bpag_bestnr. If one
        /// article has several bpag rows, the article row appears once for each of them.
        /// </summary>
        private const string _BkopJoin = @"
LEFT JOIN dbo.bpag ON bpag_mandant = agru_mandant AND bpag_key_agru = agru_key_agru
LEFT JOIN dbo.bkop ON bkop_mandant = agru_mandant AND bkop_bestnr = bpag_bestnr
";

        private const string _FuttJoin = @"
LEFT JOIN dbo.futt 
  ON futt_mandant = agru_mandant 
 AND futt_futter = aaus_futter 
";

        /// <summary>
        /// This is the first fragment that depends on attr rather than on agru or aaus.
        /// </summary>
        private const string _AgesJoin = @"
LEFT JOIN dbo.ages
    ON ages_mandant = agru_mandant
   AND ages_geschlecht = attr_geschlecht
";

        private const string _AnlaJoin = @"
LEFT JOIN dbo.anla
    ON anla_mandant = agru_mandant
   AND anla_key_anla = attr_key_anla
";

        private const string _BreiJoin = @"
LEFT JOIN dbo.brei
    ON brei_mandant = agru_mandant
   AND brei_key_brei = attr_key_brei
";

        private const string _EinlJoin = @"
LEFT JOIN dbo.einl
    ON einl_mandant = agru_mandant
   AND einl_key_einl = attr_key_einl
";

        private const string _HochJoin = @"
LEFT JOIN dbo.hoch
    ON hoch_mandant = agru_mandant
   AND hoch_key_hoch = attr_key_hoch
";

        private const string _OfarJoin = @"
LEFT JOIN dbo.ofar
    ON ofar_mandant = agru_mandant
   AND ofar_key_ofar = attr_key_ofar
";

        private const string _OkatJoin = @"
LEFT JOIN dbo.okat
    ON okat_mandant = agru_mandant
   AND okat_key_okat = attr_key_okat
";

        private const string _OmatJoin = @"
LEFT JOIN dbo.omat
    ON omat_mandant = agru_mandant
   AND omat_key_omat = attr_key_omat
";

        private const string _TiefJoin = @"
LEFT JOIN dbo.tief
    ON tief_mandant = agru_mandant
   AND tief_key_tief = attr_key_tief
";

        private const string _WassJoin = @"
LEFT JOIN dbo.wass
    ON wass_mandant = agru_mandant
   AND wass_key_wass = attr_key_wass
";

        /// <summary>
        /// Unlike its neighbours, this matches on attr_vers_vers rather than an attr_key_ column.
        /// </summary>
        private const string _VersJoin = @"
LEFT JOIN dbo.vers
    ON vers_mandant = agru_mandant
   AND vers_vers = attr_vers_vers
";

        private const string _NaenJoin = @"
LEFT JOIN dbo.naen
    ON naen_mandant = agru_mandant
   AND naen_key_naen = attr_key_naen
";

        private const string _NamaJoin = @"
LEFT JOIN dbo.nama
    ON nama_mandant = agru_mandant
   AND nama_key_nama = attr_key_nama
";

        private const string _NaplJoin = @"
LEFT JOIN dbo.napl
    ON napl_mandant = agru_mandant
   AND napl_key_napl = attr_key_napl
";

        private const string _NaprJoin = @"
LEFT JOIN dbo.napr
    ON napr_mandant = agru_mandant
   AND napr_key_napr = attr_key_napr
";

        private const string _NaveJoin = @"
LEFT JOIN dbo.nave
    ON nave_mandant = agru_mandant
   AND nave_key_nave = attr_key_nave
";

        private const string _KondJoin = @"
LEFT JOIN dbo.kond
    ON kond_mandant = agru_mandant
   AND kond_key_kond = attr_key_kond
";

        private const string _StkzJoin = @"
LEFT JOIN dbo.stkz
    ON stkz_mandant = agru_mandant
   AND stkz_key_stkz = attr_key_stkz
";

        private const string _ServJoin = @"
LEFT JOIN dbo.serv
    ON serv_mandant = agru_mandant
   AND serv_key_serv = attr_key_serv
";

        private const string _VartJoin = @"
LEFT JOIN dbo.vart
    ON vart_mandant = agru_mandant
   AND vart_key_vart = attr_key_vart
";

        /// <summary>
        /// The country lookup matches only the agru_ursprungsland code against liso_iso_code_2,
        /// with no mandant condition.
        /// </summary>
        private const string _LisoJoin = @"
LEFT JOIN dbo.liso
    ON liso_iso_code_2 = agru_ursprungsland
";

        #endregion Konstanten

        #region Konstruktoren

        /// <summary>
        /// Construction fills all 44 entries, so every instance holds the same prefix-to-fragment
        /// map.
        /// </summary>
        public FilterJoinsMasArtikelUebersicht(bool istDieDbVerschluesslt)
            => _ErstelleJoins();

        #endregion Konstruktoren

        #region private Methoden

        /// <summary>Methode erstellt die Joins und fügt sie dem Dictionary hinzu.</summary>
        private void _ErstelleJoins()
        {
            // The base table needs no join, so its prefix maps to empty text and splicing it adds
            // nothing. Dictionary.Add throws ArgumentException on a duplicate key, so each prefix
            // may be added only once here.
            Add("agru", string.Empty);
            Add("aaus", _AausJoin);
            Add("wgru", _WgruJoin);
            Add("farb", _FarbJoin);
            Add("weit", _WeitJoin);
            Add("trmk", _TrmkJoin);
            Add("lief", _LiefJoin);
            Add("sais", _SaisJoin);
            Add("fkat", _FkatJoin);
            Add("ferl", _FerlJoin);
            Add("fhpt", _FhptJoin);
            Add("funt", _FuntJoin);
            Add("bran", _BranJoin);
            Add("risi", _RisiJoin);
            Add("matr", _MatrJoin);
            Add("form", _FormJoin);
            Add("absa", _AbsaJoin);
            Add("erle", _ErleJoin);
            Add("sohl", _SohlJoin);
            Add("lage", _LageJoin);
            Add("attr", _AttrJoin);
            // The bpag join has no key of its own; it is reachable only through this bkop entry.
            Add("bkop", _BkopJoin);
            Add("futt", _FuttJoin);
            Add("ages", _AgesJoin);
            Add("anla", _AnlaJoin);
            Add("brei", _BreiJoin);
            Add("einl", _EinlJoin);
            Add("hoch", _HochJoin);
            Add("ofar", _OfarJoin);
            Add("okat", _OkatJoin);
            Add("omat", _OmatJoin);
            Add("tief", _TiefJoin);
            Add("wass", _WassJoin);
            Add("vers", _VersJoin);
            Add("naen", _NaenJoin);
            Add("nama", _NamaJoin);
            Add("napl", _NaplJoin);
            Add("napr", _NaprJoin);
            Add("nave", _NaveJoin);
            Add("kond", _KondJoin);
            Add("stkz", _StkzJoin);
            Add("serv", _ServJoin);
            Add("vart", _VartJoin);
            Add("liso", _LisoJoin);
        }

        #endregion
    }
}
