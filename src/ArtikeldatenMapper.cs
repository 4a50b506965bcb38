/*
 * Loads articles for one Mandant with a wide SQL query that joins agru and aaus rows to many
 * lookup tables. Each result row becomes an Artikeldaten object that carries the base article
 * parts plus the looked-up texts and keys in its Weitere section. After mapping a row,
 * ErzeugeDatenObjektAus hands the object to an IArtikeldatenPreisInfoProvider. That provider picks
 * the Filiale-0 price position with the highest arek_pos_ref and writes slash-separated price
 * summaries and counts into Weitere, masking cost values when the user lacks permission. Saving
 * runs ArtikeldatenPruefung, then the agru mapper, then the aaus mapper, and stops at the first
 * step that reports errors.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using GlobaleDefinitionen;
namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Extends ArtikelMapper with the Artikeldaten query, row mapping, validation and save order;
    /// the price summaries come from the provider held in _PreisinfoProvider.
    /// </summary>
    public class ArtikeldatenMapper : ArtikelMapper
    {
        /// <summary>
        /// Set once in the constructor and used for every mapped row; with the default constructor
        /// it is an ArtikeldatenPreisInfoProvider, whose per-call fields are overwritten by each
        /// AddPreisInfo call.
        /// </summary>
        private readonly IArtikeldatenPreisInfoProvider _PreisinfoProvider;

        /// <summary>
        /// Uses the provider with its default brutto and netto Kalkulationsberechner.
        /// </summary>
        public ArtikeldatenMapper()
            : this(new ArtikeldatenPreisInfoProvider())
        {
        }

        /// <summary>
        /// Lets a caller supply a different price info provider, for example a stub in tests; the
        /// argument is stored as given, so a null would only fail later when ErzeugeDatenObjektAus
        /// calls AddPreisInfo.
        /// </summary>
        public ArtikeldatenMapper(IArtikeldatenPreisInfoProvider preisinfoProvider)
        {
            _PreisinfoProvider = preisinfoProvider;
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The base definitions run first so that this method only replaces _SqlSelectAlle and
            // keeps whatever else the base sets up.
            base._DefiniereGenerierteSqlStatements();

            // Each row is one agru joined with one of its aaus rows; the inner JOIN drops agru
            // rows without aaus, and rows whose agru_deldat is set are excluded. All other joins
            // are LEFT JOINs, so a missing lookup gives NULL columns instead of losing the row,
            // and the lookups from ages to vart go through attr. Most joins are limited to
            // @Mandant, but fkat, ferl, fhpt, funt and liso match by key alone. dbo.lief is joined
            // four times, so its columns are renamed, for example lief_gh_kurz, and the mapping
            // reads them by these aliases.
            _SqlSelectAlle =
                "SELECT " +
                "agru.*, aaus.*, " +
                "sais_bez, farb_bez, matr_bez, form_bez, absa_bez, sohl_bez, futt_bez, grga_bez, " +
                "lief_l.lief_ilnummer, lief_l.lief_waer, lief_l.lief_lief, lief_l.lief_kurz, lief_l.lief_mbw, " +
                "lief_bevorzugt.lief_key_lief as lief_bevorzugt_key_lief, lief_bevorzugt.lief_lief as lief_bevorzugt_lief, lief_bevorzugt.lief_kurz as lief_bevorzugt_kurz, lief_bevorzugt.lief_mbw as lief_bevorzugt_mbw, " +
                "lief_gh.lief_lief as lief_gh_lief, lief_gh.lief_kurz as lief_gh_kurz, " +
                "lief_herst.lief_lief as lief_herst_lief, lief_herst.lief_kurz as lief_herst_kurz, " +
                "wgru_bez, weit_bez, risi_bez, erle_bez, lage_bez, jzkz_bez, bran_bez, " +
                "trmk_bez, fkat_bez, ferl_bez, fhpt_bez, funt_bez, sais_saison, " +
                "ftext_bez, noei_bez, ages_bez, anla_anla, anla_bez, brei_brei, brei_bez, einl_einl, " +
                "einl_bez, hoch_hoch, hoch_bez, ofar_ofar, ofar_bez, okat_okat, okat_bez, omat_omat, " +
                "omat_bez, tief_tief, tief_bez, wass_wass, wass_bez, vers_vers, vers_bez, " +
                "naen_naen, naen_bez, nama_nama, nama_bez, napl_napl, napl_bez, napr_napr, napr_bez, " +
                "nave_nave, nave_bez, stkz_stkz, stkz_bez, kond_kond, kond_bez, serv_serv, serv_bez, " +
                "vart_vart, vart_bez, liso_iso_code_2 AS land_iso, liso_land_bez AS land_bez " +
                "FROM   dbo.agru  " +
                "JOIN   dbo.aaus ON aaus_mandant = @Mandant AND aaus_key_agru = agru_key_agru " +
                "LEFT JOIN   dbo.attr ON attr_mandant = @Mandant AND attr_key_agru = agru_key_agru AND attr_key_aaus = aaus_key_aaus " +
                "LEFT JOIN   dbo.noei ON noei_mandant = @Mandant AND noei_eigenschaft = attr_noei_eigenschaft " +
                "LEFT JOIN   dbo.sais ON sais_mandant = @Mandant AND sais_key_saison = agru_key_saison " +
                "LEFT JOIN   dbo.farb ON farb_mandant = @Mandant AND farb_farbe = aaus_farbe " +
                "LEFT JOIN   dbo.matr ON matr_mandant = @Mandant AND matr_matr = aaus_matr " +
                "LEFT JOIN   dbo.form ON form_mandant = @Mandant AND form_form = aaus_form " +
                "LEFT JOIN   dbo.absa ON absa_mandant = @Mandant AND absa_absa = aaus_absa " +
                "LEFT JOIN   dbo.sohl ON sohl_mandant = @Mandant AND sohl_sohle = aaus_sohle " +
                "LEFT JOIN   dbo.futt ON futt_mandant = @Mandant AND futt_futter = aaus_futter " +
                "LEFT JOIN   dbo.grga ON grga_mandant = @Mandant AND grga_gg = agru_gg " +
                "LEFT JOIN   dbo.lief as lief_l ON lief_l.lief_mandant = @Mandant AND lief_l.lief_key_lief = agru_key_lief " +
                "LEFT JOIN   dbo.lief as lief_bevorzugt ON lief_bevorzugt.lief_mandant = @Mandant AND lief_bevorzugt.lief_key_lief = agru_key_lief_bevorzugt " +
                "LEFT JOIN   dbo.lief as lief_gh ON lief_gh.lief_mandant = @Mandant AND lief_gh.lief_key_lief = agru_key_lief_gh " +
                "LEFT JOIN   dbo.lief as lief_herst ON lief_herst.lief_mandant = @Mandant AND lief_herst.lief_key_lief = agru_key_herst " +
                "LEFT JOIN   dbo.wgru ON wgru_mandant = @Mandant AND wgru_warengrp = agru_warengrp " +
                "LEFT JOIN   dbo.weit ON weit_mandant = @Mandant AND weit_weite = aaus_weite " +
                "LEFT JOIN   dbo.risi ON risi_mandant = @Mandant AND risi_risiko = agru_risiko " +
                "LEFT JOIN   dbo.erle ON erle_mandant = @Mandant AND erle_erlebnis = agru_erlebnis " +
                "LEFT JOIN   dbo.lage ON lage_mandant = @Mandant AND lage_lagerplatz = aaus_lagerplatz " +
                "LEFT JOIN   dbo.jzkz ON jzkz_mandant =@Mandant AND jzkz_jzkz = agru_jzkz  " +
                "LEFT JOIN   dbo.bran ON bran_mandant = @Mandant AND bran_branche = agru_branche " +
                "LEFT JOIN   dbo.prae ON prae_mandant = @Mandant AND prae_praemie = agru_praemie " +
                "LEFT JOIN   dbo.trmk ON trmk_mandant = @Mandant AND trmk_trademark = agru_trademark " +
                "LEFT JOIN   dbo.fkat ON fkat_fkat = agru_fkat " +
                "LEFT JOIN   dbo.ferl ON ferl_fkat = agru_fkat AND ferl_ferl = agru_ferl " +
                "LEFT JOIN   dbo.fhpt ON fhpt_fkat = agru_fkat AND fhpt_ferl = agru_ferl AND fhpt_fhpt = agru_fhpt " +
                "LEFT JOIN   dbo.funt ON funt_fkat = agru_fkat AND funt_ferl = agru_ferl AND funt_fhpt = agru_fhpt AND funt_funt = agru_funt " +
                "LEFT JOIN   dbo.ftext ON ftext_mandant =  @Mandant AND ftext_fkat = agru_fkat AND ftext_ferl = agru_ferl AND ftext_fhpt = agru_fhpt AND ftext_funt = agru_funt " +
                "LEFT JOIN   dbo.ages ON ages_mandant =  @Mandant AND ages_geschlecht = attr_geschlecht  " +
                "LEFT JOIN   dbo.anla ON anla_mandant =  @Mandant AND anla_key_anla = attr_key_anla " +
                "LEFT JOIN   dbo.brei ON brei_mandant =  @Mandant AND brei_key_brei = attr_key_brei " +
                "LEFT JOIN   dbo.einl ON einl_mandant =  @Mandant AND einl_key_einl = attr_key_einl " +
                "LEFT JOIN   dbo.hoch ON hoch_mandant =  @Mandant AND hoch_key_hoch = attr_key_hoch " +
                "LEFT JOIN   dbo.ofar ON ofar_mandant =  @Mandant AND ofar_key_ofar = attr_key_ofar " +
                "LEFT JOIN   dbo.okat ON okat_mandant =  @Mandant AND okat_key_okat = attr_key_okat " +
                "LEFT JOIN   dbo.omat ON omat_mandant =  @Mandant AND omat_key_omat = attr_key_omat " +
                "LEFT JOIN   dbo.tief ON tief_mandant =  @Mandant AND tief_key_tief = attr_key_tief " +
                "LEFT JOIN   dbo.wass ON wass_mandant =  @Mandant AND wass_key_wass = attr_key_wass " +
                "LEFT JOIN   dbo.vers ON vers_mandant =  @Mandant AND vers_vers     = attr_vers_vers " +
                "LEFT JOIN   dbo.naen ON naen_mandant =  @Mandant AND naen_key_naen = attr_key_naen " +
                "LEFT JOIN   dbo.nama ON nama_mandant =  @Mandant AND nama_key_nama = attr_key_nama " +
                "LEFT JOIN   dbo.napl ON napl_mandant =  @Mandant AND napl_key_napl = attr_key_napl " +
                "LEFT JOIN   dbo.napr ON napr_mandant =  @Mandant AND napr_key_napr = attr_key_napr " +
                "LEFT JOIN   dbo.nave ON nave_mandant =  @Mandant AND nave_key_nave = attr_key_nave " +
                "LEFT JOIN   dbo.stkz ON stkz_mandant =  @Mandant AND stkz_key_stkz = attr_key_stkz " +
                "LEFT JOIN   dbo.kond ON kond_mandant =  @Mandant AND kond_key_kond = attr_key_kond " +
                "LEFT JOIN   dbo.serv ON serv_mandant =  @Mandant AND serv_key_serv = attr_key_serv " +
                "LEFT JOIN   dbo.vart ON vart_mandant =  @Mandant AND vart_key_vart = attr_key_vart " +
                "LEFT JOIN   dbo.liso ON liso_iso_code_2 = agru_ursprungsland " +
                "WHERE  agru_deldat IS NULL " +
                "AND agru_mandant = @Mandant";
        }

        /// <summary>
        /// Builds the plain Artikel through the base mapper, copies its parts into a new
        /// Artikeldaten, fills Weitere from the columns of the same record and finally adds the
        /// price summaries. Each column name passed to _ErmittleWert must match a name or alias in
        /// _SqlSelectAlle.
        /// </summary>
        public override Artikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var artikel = base.ErzeugeDatenObjektAus(datensatz);
            
            var erweiterterArtikel = new Artikeldaten();

            // The parts the base mapper has already filled are taken over into the extended
            // object.
            erweiterterArtikel.Grunddaten = artikel.Grunddaten;
            erweiterterArtikel.Ausfuehrung = artikel.Ausfuehrung;
            erweiterterArtikel.ArtikelMindestBestellMenge = artikel.ArtikelMindestBestellMenge;
            // A new Artikelpreise wraps the base article's Preise together with the BisDatum of
            // its Artikelpreise, so artikel.Artikelpreise must not be null here or this line
            // throws.
            erweiterterArtikel.Artikelpreise = new Artikelpreise()
            {
                Preise = artikel.Preise,
                BisDatum = artikel.Artikelpreise.BisDatum
            };
            // Weitere must exist before the assignments below and before AddPreisInfo, which
            // writes its summary fields into it.
            erweiterterArtikel.Weitere = new ArtikeldatenErgaenzungen();
            erweiterterArtikel.ArtikelSortimente = artikel.ArtikelSortimente;
            // Kennzahlen starts empty; nothing in this method fills it.
            erweiterterArtikel.Kennzahlen = new ArtikeldatenKennzahlen();

            erweiterterArtikel.Weitere.farb_bez = _ErmittleWert<string>(datensatz, "farb_bez");
            erweiterterArtikel.Weitere.sais_bez = _ErmittleWert<string>(datensatz, "sais_bez");
            erweiterterArtikel.Weitere.matr_bez = _ErmittleWert<string>(datensatz, "matr_bez");
            erweiterterArtikel.Weitere.form_bez = _ErmittleWert<string>(datensatz, "form_bez");
            erweiterterArtikel.Weitere.absa_bez = _ErmittleWert<string>(datensatz, "absa_bez");
            erweiterterArtikel.Weitere.sohl_bez = _ErmittleWert<string>(datensatz, "sohl_bez");
            erweiterterArtikel.Weitere.futt_bez = _ErmittleWert<string>(datensatz, "futt_bez");
            erweiterterArtikel.Weitere.grga_bez = _ErmittleWert<string>(datensatz, "grga_bez");
            // The supplier columns come from the four aliases of dbo.lief. The unprefixed names
            // belong to the agru_key_lief supplier, and the bevorzugt, gh and herst prefixes match
            // the aliases in the query.
            erweiterterArtikel.Weitere.lief_lief = _ErmittleWert<decimal>(datensatz, "lief_lief");
            erweiterterArtikel.Weitere.lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz");
            erweiterterArtikel.Weitere.lief_mbw = _ErmittleWert<decimal?>(datensatz, "lief_mbw");
            erweiterterArtikel.Weitere.lief_waer = _ErmittleWert<string>(datensatz, "lief_waer");
            erweiterterArtikel.Weitere.lief_bevorzugt_key_lief = _ErmittleWert<int?>(datensatz, "lief_bevorzugt_key_lief");
            erweiterterArtikel.Weitere.lief_bevorzugt_lief = _ErmittleWert<decimal>(datensatz, "lief_bevorzugt_lief");
            erweiterterArtikel.Weitere.lief_bevorzugt_kurz = _ErmittleWert<string>(datensatz, "lief_bevorzugt_kurz");
            erweiterterArtikel.Weitere.lief_bevorzugt_mbw = _ErmittleWert<decimal?>(datensatz, "lief_bevorzugt_mbw");
            erweiterterArtikel.Weitere.lief_gh_lief = _ErmittleWert<decimal>(datensatz, "lief_gh_lief");
            erweiterterArtikel.Weitere.lief_gh_kurz = _ErmittleWert<string>(datensatz, "lief_gh_kurz");
            erweiterterArtikel.Weitere.lief_herst_lief = _ErmittleWert<decimal>(datensatz, "lief_herst_lief");
            erweiterterArtikel.Weitere.lief_herst_kurz = _ErmittleWert<string>(datensatz, "lief_herst_kurz");
            erweiterterArtikel.Weitere.lief_ilnummer = _ErmittleWert<string>(datensatz, "lief_ilnummer");
            erweiterterArtikel.Weitere.wgru_bez = _ErmittleWert<string>(datensatz, "wgru_bez");
            erweiterterArtikel.Weitere.weit_bez = _ErmittleWert<string>(datensatz, "weit_bez");
            erweiterterArtikel.Weitere.risi_bez = _ErmittleWert<string>(datensatz, "risi_bez");
            erweiterterArtikel.Weitere.erle_bez = _ErmittleWert<string>(datensatz, "erle_bez");
            erweiterterArtikel.Weitere.lage_bez = _ErmittleWert<string>(datensatz, "lage_bez");
            erweiterterArtikel.Weitere.jzkz_bez = _ErmittleWert<string>(datensatz, "jzkz_bez");
            erweiterterArtikel.Weitere.bran_bez = _ErmittleWert<string>(datensatz, "bran_bez");
            erweiterterArtikel.Weitere.trmk_bez = _ErmittleWert<string>(datensatz, "trmk_bez");
            erweiterterArtikel.Weitere.fkat_bez = _ErmittleWert<string>(datensatz, "fkat_bez");
            erweiterterArtikel.Weitere.ferl_bez = _ErmittleWert<string>(datensatz, "ferl_bez");
            erweiterterArtikel.Weitere.fhpt_bez = _ErmittleWert<string>(datensatz, "fhpt_bez");
            erweiterterArtikel.Weitere.funt_bez = _ErmittleWert<string>(datensatz, "funt_bez");
            erweiterterArtikel.Weitere.noei_bez = _ErmittleWert<string>(datensatz, "noei_bez");
            // sais_saison is read twice, into Weitere and into Grunddaten.agru_sais_saison, so
            // both hold the value from the sais join.
            erweiterterArtikel.Weitere.sais_saison = _ErmittleWert<byte>(datensatz, "sais_saison");
            erweiterterArtikel.Grunddaten.agru_sais_saison = _ErmittleWert<byte>(datensatz, "sais_saison");
            erweiterterArtikel.Weitere.ftext_bez = _ErmittleWert<string>(datensatz, "ftext_bez");
            erweiterterArtikel.Weitere.ages_bez = _ErmittleWert<string>(datensatz, "ages_bez");
            erweiterterArtikel.Weitere.anla_anla = _ErmittleWert<string>(datensatz, "anla_anla");
            erweiterterArtikel.Weitere.anla_bez = _ErmittleWert<string>(datensatz, "anla_bez");
            erweiterterArtikel.Weitere.brei_brei = _ErmittleWert<string>(datensatz, "brei_brei");
            erweiterterArtikel.Weitere.brei_bez = _ErmittleWert<string>(datensatz, "brei_bez");
            erweiterterArtikel.Weitere.einl_einl = _ErmittleWert<string>(datensatz, "einl_einl");
            erweiterterArtikel.Weitere.einl_bez = _ErmittleWert<string>(datensatz, "einl_bez");
            erweiterterArtikel.Weitere.hoch_hoch = _ErmittleWert<string>(datensatz, "hoch_hoch");
            erweiterterArtikel.Weitere.hoch_bez = _ErmittleWert<string>(datensatz, "hoch_bez");
            erweiterterArtikel.Weitere.ofar_ofar = _ErmittleWert<string>(datensatz, "ofar_ofar");
            erweiterterArtikel.Weitere.ofar_bez = _ErmittleWert<string>(datensatz, "ofar_bez");
            erweiterterArtikel.Weitere.okat_okat = _ErmittleWert<string>(datensatz, "okat_okat");
            erweiterterArtikel.Weitere.okat_bez = _ErmittleWert<string>(datensatz, "okat_bez");
            erweiterterArtikel.Weitere.omat_omat = _ErmittleWert<string>(datensatz, "omat_omat");
            erweiterterArtikel.Weitere.omat_bez = _ErmittleWert<string>(datensatz, "omat_bez");
            erweiterterArtikel.Weitere.tief_tief = _ErmittleWert<string>(datensatz, "tief_tief");
            erweiterterArtikel.Weitere.tief_bez = _ErmittleWert<string>(datensatz, "tief_bez");
            erweiterterArtikel.Weitere.wass_wass = _ErmittleWert<string>(datensatz, "wass_wass");
            erweiterterArtikel.Weitere.wass_bez = _ErmittleWert<string>(datensatz, "wass_bez");
            erweiterterArtikel.Weitere.vers_bez = _ErmittleWert<string>(datensatz, "vers_bez");
            erweiterterArtikel.Weitere.naen_naen = _ErmittleWert<string>(datensatz, "naen_naen");
            erweiterterArtikel.Weitere.naen_bez = _ErmittleWert<string>(datensatz, "naen_bez");
            erweiterterArtikel.Weitere.nama_nama = _ErmittleWert<string>(datensatz, "nama_nama");
            erweiterterArtikel.Weitere.nama_bez = _ErmittleWert<string>(datensatz, "nama_bez");
            erweiterterArtikel.Weitere.napl_napl = _ErmittleWert<string>(datensatz, "napl_napl");
            erweiterterArtikel.Weitere.napl_bez = _ErmittleWert<string>(datensatz, "napl_bez");
            erweiterterArtikel.Weitere.napr_napr = _ErmittleWert<string>(datensatz, "napr_napr");
            erweiterterArtikel.Weitere.napr_bez = _ErmittleWert<string>(datensatz, "napr_bez");
            erweiterterArtikel.Weitere.nave_nave = _ErmittleWert<string>(datensatz, "nave_nave");
            erweiterterArtikel.Weitere.nave_bez = _ErmittleWert<string>(datensatz, "nave_bez");
            erweiterterArtikel.Weitere.stkz_stkz = _ErmittleWert<string>(datensatz, "stkz_stkz");
            erweiterterArtikel.Weitere.stkz_bez = _ErmittleWert<string>(datensatz, "stkz_bez");
            erweiterterArtikel.Weitere.kond_kond = _ErmittleWert<string>(datensatz, "kond_kond");
            erweiterterArtikel.Weitere.kond_bez = _ErmittleWert<string>(datensatz, "kond_bez");
            erweiterterArtikel.Weitere.serv_serv = _ErmittleWert<string>(datensatz, "serv_serv");
            erweiterterArtikel.Weitere.serv_bez = _ErmittleWert<string>(datensatz, "serv_bez");
            erweiterterArtikel.Weitere.vart_vart = _ErmittleWert<string>(datensatz, "vart_vart");
            erweiterterArtikel.Weitere.vart_bez = _ErmittleWert<string>(datensatz, "vart_bez");
            // land_iso and land_bez are the aliases the query gives to the liso columns.
            erweiterterArtikel.Weitere.land_iso = _ErmittleWert<string>(datensatz, "land_iso");
            erweiterterArtikel.Weitere.land_bez = _ErmittleWert<string>(datensatz, "land_bez");

            // Runs last because the provider reads the price positions and writes into Weitere;
            // BenutzerDarfEkPreisAnzeigen decides whether EK values are shown or replaced by ----.
            _PreisinfoProvider.AddPreisInfo(erweiterterArtikel, BenutzerDarfEkPreisAnzeigen);

            return erweiterterArtikel;
        }

        /// <summary>
        /// Validates first, then saves the agru part and only after that the aaus part; errors stop
        /// the sequence and stay in AktuelleFehlermeldungen for the caller.
        /// </summary>
        public override void Speichere(ServerParameter parameter, Artikel artikel)
        {
            // When validation reports errors, this method writes nothing to the database.
            _SetzeAktuelleFehlermeldungenFuer(artikel);
            if (AktuelleFehlermeldungen.HatFehler())
                return;
            _AgruMapper.Speichere(parameter, artikel.Grunddaten);

            // Errors of the agru mapper are copied into this mapper's list so the caller finds
            // them in one place, and the aaus part is then not saved.
            if (_AgruMapper.AktuelleFehlermeldungen.Count > 0)
            {
                AktuelleFehlermeldungen.AddRange(_AgruMapper.AktuelleFehlermeldungen.Fehlermeldungen);
                return;
            }

            // Runs only after an agru save without errors; its errors are collected as well, and
            // nothing in this method reverts the agru save that came before.
            _AausMapper.Speichere(parameter, artikel.Ausfuehrung);
            if (_AausMapper.AktuelleFehlermeldungen.Count > 0)
            {
                AktuelleFehlermeldungen.AddRange(_AausMapper.AktuelleFehlermeldungen.Fehlermeldungen);
            }
        }

        /// <summary>
        /// Only Artikeldaten objects are checked by ArtikeldatenPruefung; any other Artikel, and a
        /// null argument, get a fresh FehlerObjekt instead.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Artikel artikel)
        {
            var artikeldaten = artikel as Artikeldaten;
            if (artikeldaten == null)
            {
                AktuelleFehlermeldungen = new FehlerObjekt();
                return;
            }
            // The result of Pruefe replaces the whole list, so errors from an earlier call do not
            // carry over.
            AktuelleFehlermeldungen = new ArtikeldatenPruefung().Pruefe(artikeldaten);
        }



        /// <summary>
        /// Passes the database access to the agru, aaus and price position sub-mappers before the
        /// base class initializes itself.
        /// </summary>
        public override void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            // Only _AgruMapper is tested; when it is set, _AausMapper and _PreisPositionMapper are
            // called too, so they must be set as well.
            if (_AgruMapper != null)
            {
                _AgruMapper.InitialisiereMapper(dbZugriff);
                _AausMapper.InitialisiereMapper(dbZugriff);
                _PreisPositionMapper.InitialisiereMapper(dbZugriff);
            }
            base.InitialisiereMapper(dbZugriff);
        }

    }

    /// <summary>
    /// Stellt Preisberechnungs-Informationen zu Artikeldaten zur Verfügung
    /// </summary>
    public class ArtikeldatenPreisInfoProvider : IArtikeldatenPreisInfoProvider
    {
        /// <summary>
        /// Three values joined by " / ", the shape of every text summary; the two counts are plain
        /// numbers.
        /// </summary>
        private const string _WerteDurchSlashGetrennt = "{0} / {1} / {2}";
        /// <summary>
        /// Two decimals, for example 8.4 becomes 8.40; string.Format gets no culture here, so the
        /// decimal separator follows the current culture.
        /// </summary>
        private const string _WaehrungFormatMit2Nachkommastellen = "{0:0.00}";
        /// <summary>
        /// Same as the currency format with a trailing percent sign, for example 35 becomes 35.00%.
        /// </summary>
        private const string _ProzentFormatMit2Nachkommastellen = "{0:0.00}%";
        private readonly IKalkulationsBerechner _KalkulationsBerechnerFaktorBrutto;
        private readonly IKalkulationsBerechner _KalkulationsBerechnerFaktorNetto;
        /// <summary>
        /// _Artikeldaten and _BenutzerDarfEkPreiseSehen hold the arguments of the current
        /// AddPreisInfo call. Each call overwrites them, and the helpers below read these fields.
        /// </summary>
        private Artikeldaten _Artikeldaten;
        private bool _BenutzerDarfEkPreiseSehen;


        /// <summary>
        /// Erzeugt eine Instanz des Preis-Info-Providers
        /// </summary>
        public ArtikeldatenPreisInfoProvider()
            : this(new KalkulationsBerechnerFaktorBrutto(), new KalkulationsBerechnerFaktorNetto())
        {
        }

        /// <summary>
        /// Erzeugt eine Instanz des Preis-Info-Providers initialisiert diese mit den übergebenen Kalkulationsberechnern
        /// </summary>
        /// <param name="kalkulationsBerechnerFaktorBrutto">Kalkulationsberechner für Faktor Brutto</param>
        /// <param name="kalkulationsBerechnerFaktorNetto">Kalkulationsberechner für Faktor Netto</param>
        public ArtikeldatenPreisInfoProvider(IKalkulationsBerechner kalkulationsBerechnerFaktorBrutto, IKalkulationsBerechner kalkulationsBerechnerFaktorNetto)
        {
            // Brutto and netto calculators are kept apart because each Aufschlag summary uses its
            // own calculator with the same inputs.
            _KalkulationsBerechnerFaktorBrutto = kalkulationsBerechnerFaktorBrutto;
            _KalkulationsBerechnerFaktorNetto = kalkulationsBerechnerFaktorNetto;
        }

        /// <summary>
        /// Ermittelt aus den Preispositionen der Artikeldaten Preisberechnungs-Informationen und fügt diese in die Ergänzungen der Artikeldaten ein.
        /// </summary>
        /// <param name="artikeldaten">Artikeldaten aus denen die Preisberechnungs-Informationen ermittelt werden</param>
        /// <param name="benutzerDarfEkPreiseSehen">Hinweis ob der aktuelle Benutzer die EK-Preise einsehen darf</param>
        public void AddPreisInfo(Artikeldaten artikeldaten, bool benutzerDarfEkPreiseSehen)
        {
            // Must run first, because the price list and the masking flag are read from these
            // fields by the helpers below.
            _UebernimmtParameter(artikeldaten, benutzerDarfEkPreiseSehen);

            // The sorted sequence is deferred, so it is evaluated again for FirstOrDefault and
            // again when the price jumps are counted.
            var preiseFuerFilialeNullNachPosRefAbsteigendSortiert = _PreiseFuerFilialeNullNachPosRefAbsteigendSortiert(artikeldaten);

            // With no Filiale-0 position the method returns here and leaves every summary field of
            // Weitere untouched, including the Filialpreise count, even if other Filialen have
            // prices.
            var preisePositionFuerTop1 = preiseFuerFilialeNullNachPosRefAbsteigendSortiert.FirstOrDefault();
            if (preisePositionFuerTop1 == null)
                return;

            // All text summaries come from this one top position; for example, with arek_pos_ref
            // values 1, 2 and 5 the position with 5 is used.
            artikeldaten.Weitere.weitere_ek_br_ek_ne_vk_akt = _ErmittleEkBrEkNeVkAkt(preisePositionFuerTop1);
            artikeldaten.Weitere.weitere_ek_ne_vk_akt_kalk = _ErmittleEkNeVkAktKalk(preisePositionFuerTop1);
            artikeldaten.Weitere.weitere_vk_s_vk_r_vk_e = _ErmittleVksVkrVke(preisePositionFuerTop1);
            artikeldaten.Weitere.weitere_ek_ne_vk_s_af_ne = _ErmittleAufschlagsnetto(preisePositionFuerTop1);
            artikeldaten.Weitere.weitere_ek_br_vk_s_af_br = _ErmittleAufschlagsbrutto(preisePositionFuerTop1);
            // Counts are stored as text: three Filiale-0 positions give "2", and positions of
            // Filialen 3, 3 and 7 give "2" for Filialpreise.
            artikeldaten.Weitere.weitere_Preisspruenge = _ToString(_AnzahlPreisSpruenge(preiseFuerFilialeNullNachPosRefAbsteigendSortiert));
            artikeldaten.Weitere.weitere_Filialpreise = _ToString(_AnzahlFilialenOhneFilialeNull(artikeldaten));


        }


        /// <summary>
        /// Stores the call's arguments in the instance fields that the helpers read.
        /// </summary>
        private void _UebernimmtParameter(Artikeldaten artikeldaten, bool benutzerDarfEkPreiseSehen)
        {
            _Artikeldaten = artikeldaten;
            _BenutzerDarfEkPreiseSehen = benutzerDarfEkPreiseSehen;
        }

        /// <summary>
        /// Reads the list from _Artikeldaten, so _UebernimmtParameter must have run first in the
        /// same call.
        /// </summary>
        private IOrderedEnumerable<PreisPosition> _PreiseFuerFilialeNullNachPosRefAbsteigendSortiert(Artikeldaten artikeldaten)
        {
            return _Artikeldaten.Preise.Where(p => p.Vk.arvk_key_fili == 0).OrderByDescending(p => p.Ek.arek_pos_ref);
        }

        /// <summary>
        /// One less than the number of positions, for example 3 positions give 2; AddPreisInfo
        /// calls it only when at least one exists, so the result there is never negative.
        /// </summary>
        private static int _AnzahlPreisSpruenge(IEnumerable<PreisPosition> preiseFuerFilialeNull)
        {
            return preiseFuerFilialeNull.Count() - 1;
        }

        /// <summary>
        /// Groups the positions of non-zero Filialen by key and counts the groups, so several
        /// positions of one Filiale count once: keys 3, 3 and 7 give 2.
        /// </summary>
        private int _AnzahlFilialenOhneFilialeNull(Artikeldaten artikeldaten)
        {
            return _Artikeldaten.Preise.Where(p => p.Vk.arvk_key_fili != 0).GroupBy(p => p.Vk.arvk_key_fili).Count();
        }

        /// <summary>
        /// Invariant culture keeps the stored count independent of the user's locale.
        /// </summary>
        private string _ToString(int wert)
        {
            return wert.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// EK brutto / EK netto / arvk_vk_akt; for example 10, 8.4 and 19.95 become "10.00 / 8.40 /
        /// 19.95", or "---- / ---- / 19.95" when EK prices may not be shown.
        /// </summary>
        private string _ErmittleEkBrEkNeVkAkt(PreisPosition preis)
        {
            return string.Format(_WerteDurchSlashGetrennt,
                _MaskiereBeiFehlenderBerechtigung(preis.Ek.arek_brutto, _WaehrungFormatMit2Nachkommastellen),
                _MaskiereBeiFehlenderBerechtigung(preis.Ek.arek_netto, _WaehrungFormatMit2Nachkommastellen),
                _Formatiere(preis.Vk.arvk_vk_akt, _WaehrungFormatMit2Nachkommastellen));
        }

        /// <summary>
        /// EK netto / arvk_vk_akt / arvk_aufs, the last with a percent sign; arvk_aufs is masked
        /// together with the EK value, while arvk_vk_akt is always shown.
        /// </summary>
        private string _ErmittleEkNeVkAktKalk(PreisPosition preis)
        {
            return string.Format(_WerteDurchSlashGetrennt,
                _MaskiereBeiFehlenderBerechtigung(preis.Ek.arek_netto, _WaehrungFormatMit2Nachkommastellen),
                _Formatiere(preis.Vk.arvk_vk_akt, _WaehrungFormatMit2Nachkommastellen),
                _MaskiereBeiFehlenderBerechtigung(preis.Vk.arvk_aufs, _ProzentFormatMit2Nachkommastellen));
        }

        /// <summary>
        /// arvk_vk_soll, arvk_vk_redu and arvk_mond are never masked; a missing value shows as
        /// 0.00.
        /// </summary>
        private string _ErmittleVksVkrVke(PreisPosition preis)
        {
            return string.Format(_WerteDurchSlashGetrennt,
                _Formatiere(preis.Vk.arvk_vk_soll, _WaehrungFormatMit2Nachkommastellen),
                _Formatiere(preis.Vk.arvk_vk_redu, _WaehrungFormatMit2Nachkommastellen),
                _Formatiere(preis.Vk.arvk_mond, _WaehrungFormatMit2Nachkommastellen));
        }

        /// <summary>
        /// Uses the brutto calculator; a missing EK brutto or arvk_vk_soll counts as 0 both in the
        /// calculation and in the displayed text.
        /// </summary>
        private string _ErmittleAufschlagsbrutto(PreisPosition preis)
        {
            var aufschlag = _BerechneAufschlagFaktorMit(_KalkulationsBerechnerFaktorBrutto, preis);

            return _FormatiereAufschlagFaktor(preis.Ek.arek_brutto ?? 0, preis.Vk.arvk_vk_soll ?? 0, aufschlag);
        }

        /// <summary>
        /// Works like the brutto variant, but with EK netto and the netto calculator.
        /// </summary>
        private string _ErmittleAufschlagsnetto(PreisPosition preis)
        {
            var aufschlag = _BerechneAufschlagFaktorMit(_KalkulationsBerechnerFaktorNetto, preis);

            return _FormatiereAufschlagFaktor(preis.Ek.arek_netto ?? 0, preis.Vk.arvk_vk_soll ?? 0, aufschlag);
        }

        /// <summary>
        /// EK and the calculated factor are both masked without permission, and only vk stays
        /// visible; the factor uses the two-decimal currency format without a percent sign.
        /// </summary>
        private string _FormatiereAufschlagFaktor(decimal ek, decimal vk, decimal aufschlag)
        {
            return string.Format(_WerteDurchSlashGetrennt,
                _MaskiereBeiFehlenderBerechtigung(ek, _WaehrungFormatMit2Nachkommastellen),
                _Formatiere(vk, _WaehrungFormatMit2Nachkommastellen),
                _MaskiereBeiFehlenderBerechtigung(aufschlag, _WaehrungFormatMit2Nachkommastellen));
        }

        /// <summary>
        /// Both calculators receive netto, brutto and arvk_vk_soll in this order, with nulls as 0;
        /// the result depends on the calculator passed in.
        /// </summary>
        private decimal _BerechneAufschlagFaktorMit(IKalkulationsBerechner berechner, PreisPosition preis)
        {
            return berechner.BerechneKalkulation(preis.Ek.arek_netto ?? 0, preis.Ek.arek_brutto ?? 0, preis.Vk.arvk_vk_soll ?? 0);
        }

        /// <summary>
        /// Returns the fixed text ---- instead of the value when the user of the current call may
        /// not see EK prices; the format is then ignored.
        /// </summary>
        private string _MaskiereBeiFehlenderBerechtigung(decimal? wert, string format)
        {
            return _BenutzerDarfEkPreiseSehen ? _Formatiere(wert, format) : "----";
        }

        /// <summary>
        /// Null becomes 0 before formatting, so a missing price shows as 0.00 and looks the same as
        /// a real zero.
        /// </summary>
        private static string _Formatiere(decimal? wert, string format)
        {
            return string.Format(format, wert ?? 0);
        }
    }
}
