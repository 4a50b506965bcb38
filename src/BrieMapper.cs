/*
 * Maps rows of the dbo.brie table to Brie objects and back by supplying SQL text and parameter
 * arrays to the DatenMapper base class. The two statement-defining overrides fill string fields
 * that the public query methods later read and edit, so those overrides must have run before any
 * query method is called. Reading goes row by row through ErzeugeDatenObjektAus, which looks up
 * every column by name. Saving and deleting bind the @Brie… parameters built here to the insert,
 * update and delete texts. Three custom queries add EAN-enriched reads, batched selection of
 * article keys with an optional TOP limit, and a count of the keys still to process.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Datenzugriffsklasse für die Entität Brie.
    /// </summary>
    public class BrieMapper : DatenMapper<Brie>, IBrieMapper
    {
        /// <summary>
        /// Das Ergebnis der Anweisung muss aliasbezogen gebunden werden.
        /// </summary>
        private string _SqlSelectHoleEanGepruefte;

        /// <summary>
        /// Konstanten für die verschiedenen Platzhalter im SelectTop-Statement.
        /// </summary>
        private const string _SelectTopPlatzhalter = "<<PlatzhalterSelectTop>>";

        /// <summary>
        /// Konstanten für die verschiedenen Platzhalter im Where-Statement.
        /// </summary>
        private const string _WherePlatzhalter = "<<PlatzhalterWhere>>";

        /// <summary>
        /// Das Ergebnis der Anweisung muss aliasbezogen gebunden werden.
        /// </summary>
        private string _SqlSelectHoleZuVerarbeitendeArtikel;
        
        /// <summary>
        /// Das Ergebnis der Anweisung muss aliasbezogen gebunden werden.
        /// </summary>
        private string _SqlSelectHoleAnzahNochZuVerarbeitendeArtikel;

        #region Überschreibungen

        /// <summary>
        /// Überschreibt die Methode damit individuelle Sql-Abfragen verwendet werden,
        /// welche ohne Alias im Ergebnis auskommen. Diese Sql-Abfragen werden vom Framework
        /// bei der Filterung oder bei der Anzeige von DropDownLists benötigt.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Mindest-Kurzliste
            _SqlSelectKurzliste = " SELECT brie_mandant FROM dbo.brie WHERE brie_mandant = @Mandant";

            // The column list leaves out brie_key_brie, so a new row's key is not taken from the
            // element. Every @-name used here must appear in the array built by
            // _ErstelleParameterListeFuerSpeicherung, which also feeds the update. Column order
            // and parameter order must line up pairwise, because the insert matches them by
            // position and not by name.
            _SqlInsert = " INSERT dbo.brie" +
            "    (brie_mandant, brie_key_brik, brie_hersteller_nr,  " +
            "    brie_hersteller_bez, brie_hersteller_GLN, brie_anr, brie_hersteller_anr,  " +
            "    brie_vedes_anr, brie_modell, brie_gg, brie_ek_brutto,  " +
            "    brie_ek_netto, brie_vk_soll, brie_vk_redu, brie_uvp,  " +
            "    brie_mwst_proz, brie_warengrp, brie_bildname, brie_matchcode,  " +
            "    brie_groesse, brie_grps_druck, brie_grps_int_pos, brie_hersteller_GTIN,  " +
            "    brie_etikettenbarcode, brie_filiale, brie_bestand, brie_weit_weite,  " +
            "    brie_weit_bez, brie_erle_erlebnis, brie_erle_bez, brie_absa_absa,  " +
            "    brie_absa_bez, brie_form_form, brie_form_bez, brie_sohl_sohle,  " +
            "    brie_sohl_bez, brie_futt_futter, brie_futt_bez, brie_matr_matr,  " +
            "    brie_matr_bez, brie_farb_farbe, brie_farb_bez, brie_key_saison,  " +
            "    brie_sais_sais, brie_original_fabbez, brie_original_matrbez, brie_trmk_trademark,  " +
            "    brie_trmk_bez, brie_key_stkz, brie_stkz_stkz, brie_stkz_bez,  " +
            "    brie_key_kond, brie_kond_kond, brie_kond_bez, brie_festpreis,  " +
            "    brie_kein_etikett, brie_sortiert, brie_min_bestellwert, brie_min_bestellmenge,  " +
            "    brie_bemerkung, brie_ek_abwicklung, brie_shoptext, brie_onlineartikel,  " +
            "    brie_etiketten_typ, brie_werbemittel, brie_key_serv, brie_serv_bez,  " +
            "    brie_originalzeile, brie_fehlermeldung, brie_importstatus, brie_key_agru,  " +
            "    brie_key_aaus, brie_key_lief, brie_pos_ref, brie_FedasRefGG,  " +
            "    brie_FedasHerkunft, brie_editor, brie_editdat, brie_serv_serv, brie_saisonname) " +
            " VALUES (@BrieMandant, @BrieKeyBrik, @BrieHerstellerNr,  " +
            "    @BrieHerstellerBez, @BrieHerstellerGLN, @BrieAnr, @BrieHerstellerAnr,  " +
            "    @BrieVedesAnr, @BrieModell, @BrieGg, @BrieEkBrutto,  " +
            "    @BrieEkNetto, @BrieVkSoll, @BrieVkRedu, @BrieUvp,  " +
            "    @BrieMwstProz, @BrieWarengrp, @BrieBildname, @BrieMatchcode,  " +
            "    @BrieGroesse, @BrieGrpsDruck, @BrieGrpsIntPos, @BrieHerstellerGTIN,  " +
            "    @BrieEtikettenbarcode, @BrieFiliale, @BrieBestand, @BrieWeitWeite,  " +
            "    @BrieWeitBez, @BrieErleErlebnis, @BrieErleBez, @BrieAbsaAbsa,  " +
            "    @BrieAbsaBez, @BrieFormForm, @BrieFormBez, @BrieSohlSohle,  " +
            "    @BrieSohlBez, @BrieFuttFutter, @BrieFuttBez, @BrieMatrMatr,  " +
            "    @BrieMatrBez, @BrieFarbFarbe, @BrieFarbBez, @BrieKeySaison,  " +
            "    @BrieSaisSais, @BrieOriginalFabbez, @BrieOriginalMatrbez, @BrieTrmkTrademark,  " +
            "    @BrieTrmkBez, @BrieKeyStkz, @BrieStkzStkz, @BrieStkzBez,  " +
            "    @BrieKeyKond, @BrieKondKond, @BrieKondBez, @BrieFestpreis,  " +
            "    @BrieKeinEtikett, @BrieSortiert, @BrieMinBestellwert, @BrieMinBestellmenge,  " +
            "    @BrieBemerkung, @BrieEkAbwicklung, @BrieShoptext, @BrieOnlineartikel,  " +
            "    @BrieEtikettenTyp, @BrieWerbemittel, @BrieKeyServ, @BrieServBez,  " +
            "    @BrieOriginalzeile, @BrieFehlermeldung, @BrieImportstatus, @BrieKeyAgru,  " +
            "    @BrieKeyAaus, @BrieKeyLief, @BriePosRef, @BrieFedasRefGG,  " +
            "    @BrieFedasHerkunft, @BrieEditor, @BrieEditdat, @BrieServServ, @BrieSaisonname)";

            // Enriches each brie row with data from a matching aean entry and its agru entry. A
            // code starting with '0' loses its leading zeros before it is compared with
            // aean_ean13_bereinigt: zeros become spaces, LTRIM drops the leading ones, and the
            // rest turn back into zeros. For example, '00040123' becomes '   4 123', then '4 123',
            // then '40123'. Both the GTIN and the label barcode are tried, joined by OR. ISNULL
            // prefers the agru or aean value and falls back to brie's own column when nothing
            // matched. Each computed column keeps its original name so the row reader finds it.
            // WITH(NOLOCK) reads without shared locks, so uncommitted changes can show up.
            _SqlSelectHoleEanGepruefte = " " +
                "SELECT DISTINCT " +
                "brie_mandant, brie_key_brie, brie_key_brik, brie_hersteller_nr, brie_hersteller_bez, brie_hersteller_GLN, brie_hersteller_anr, brie_vedes_anr, brie_modell, brie_gg, brie_ek_brutto, brie_ek_netto, brie_vk_soll, brie_vk_redu, brie_uvp, brie_mwst_proz, brie_warengrp, brie_bildname, brie_groesse, brie_grps_druck, brie_grps_int_pos, brie_hersteller_GTIN, brie_etikettenbarcode, brie_filiale, brie_bestand, brie_weit_weite, brie_weit_bez, brie_erle_erlebnis, brie_erle_bez, brie_absa_absa, brie_absa_bez, brie_form_form, brie_form_bez, brie_sohl_sohle, brie_sohl_bez, brie_futt_futter, brie_futt_bez, brie_matr_matr, brie_matr_bez, brie_farb_farbe, brie_farb_bez, brie_key_saison, brie_sais_sais, brie_original_fabbez, brie_original_matrbez, brie_trmk_trademark, brie_trmk_bez, brie_key_stkz, brie_stkz_stkz, brie_stkz_bez, brie_key_kond, brie_kond_kond, brie_kond_bez, brie_festpreis, brie_kein_etikett, brie_sortiert, brie_min_bestellwert, brie_min_bestellmenge, brie_ek_abwicklung, brie_onlineartikel, brie_etiketten_typ, brie_werbemittel, brie_key_serv, brie_serv_serv, brie_serv_bez, brie_originalzeile, brie_fehlermeldung, brie_importstatus, brie_key_aaus, brie_key_lief, brie_FedasRefGG, brie_FedasHerkunft, brie_editor, brie_editdat, brie_saisonname,\r\n" +
                "CONVERT(VARCHAR(MAX), brie_bemerkung) AS brie_bemerkung,\r\n" +
                "CONVERT(VARCHAR(MAX), brie_shoptext) AS brie_shoptext,\r\n" +
                "ISNULL(agru_anr, brie_anr) AS brie_anr,\r\n" +
                "ISNULL(agru_matchcode, brie_matchcode) AS brie_matchcode,\r\n" +
                "ISNULL(aean_pos_ref, brie_pos_ref) AS brie_pos_ref,\r\n" +
                "ISNULL(aean_key_agru, brie_key_agru) AS brie_key_agru\r\n" +
                "\r\n" +
                "FROM dbo.brie WITH(NOLOCK)\r\n" +
            "   LEFT OUTER JOIN dbo.aean WITH(NOLOCK) ON aean_mandant = @Mandant " +
                "                           AND (CASE WHEN LEFT(brie_hersteller_GTIN, 1) = '0' " +
                "                                    THEN REPLACE(LTRIM(REPLACE(brie_hersteller_GTIN, '0', ' ')), ' ', '0') \r\n" +
                "\t\t\t\t\t\t\t\t\tELSE brie_hersteller_GTIN \r\n" +
                "\t\t\t\t\t\t\t    END = aean_ean13_bereinigt" +
                "\t\t\t\t\t\t\t OR CASE WHEN LEFT(brie_etikettenbarcode, 1) = '0' " +
                "                                     THEN REPLACE(LTRIM(REPLACE(brie_etikettenbarcode, '0', ' ')), ' ', '0') \r\n" +
                "\t\t\t\t\t\t\t \t\tELSE brie_etikettenbarcode \r\n" +
                "\t\t\t\t\t\t\t    END = aean_ean13_bereinigt)\r\n" +
            "   LEFT OUTER JOIN dbo.agru WITH(NOLOCK) ON agru_mandant = @Mandant" +
                "                            AND agru_key_agru = aean_key_agru\r\n" +
                "WHERE brie_mandant = @Mandant";

            // Two statements in one batch. The first copies the distinct brie_key_agru values into
            // the session temp table #temp. When the TOP placeholder is filled, ORDER BY makes it
            // pick the lowest keys. The second returns every brie row whose key is in #temp, and
            // the last line drops the table again. TOP therefore limits articles, not rows: with
            // TOP 2 and keys 5 (three rows) and 8 (one row), four rows come back. Both where
            // placeholders sit directly after the tenant line with no AND in front of them, so
            // whatever replaces them must bring its own connective.
            _SqlSelectHoleZuVerarbeitendeArtikel = " " +
                "SELECT DISTINCT " + _SelectTopPlatzhalter + " brie_key_agru AS KeyAgru\r\n" +
                "INTO #temp\r\n" +
                "FROM dbo.brie\r\n" +
                "WHERE brie_mandant = @Mandant\r\n" +
                _WherePlatzhalter + "\r\n" +
                "ORDER BY brie_key_agru\r\n" +
                "\r\n" +
                "SELECT * FROM dbo.brie\r\n" +
                "WHERE brie_key_agru IN (SELECT KeyAgru FROM #temp)\r\n" +
                "AND brie_mandant = @Mandant\r\n" +
                 _WherePlatzhalter + "\r\n" +
                "\r\n" +
                "DROP TABLE #temp";

            // Counts distinct brie_key_agru values rather than rows, so an article with several
            // brie rows counts once. Unlike the batched select, the AND stands before the
            // placeholder here, so the replacement text must be a bare condition.
            _SqlSelectHoleAnzahNochZuVerarbeitendeArtikel = " " +
                "SELECT COUNT(DISTINCT brie_key_agru) AS AnzahlNochZuVerarbeitenderArtikel\r\n" +
                "FROM dbo.brie\r\n" +
                "WHERE brie_mandant = @Mandant\r\n" +
                "AND " + _WherePlatzhalter;

        }


        /// <summary>
        /// Ermittelt alle Brie-Datensätze, ergänzt um die Angaben aus passenden EAN-Einträgen.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <param name="filterkriterien">Die Filterkriterien, mit denen die Abfrage kombiniert wird.</param>
        /// <returns>Die Menge der gewünschten Datenobjekte als Observable-Collection.</returns>
        public ObservableCollection<Brie> ErmittleAeanGeprueftDatenAnhandKeyBrik(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            // Passes the EAN-enriched statement together with the caller's criteria to the base
            // helper. The statement itself ends on the tenant condition and binds @Mandant.
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectHoleEanGepruefte);
        }

        /// <summary>
        /// Ermittelt alle Datensätze der zu verarbeitenden Artikel.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <param name="filterkriterien">Die anzuwendenden Filterkriterien.</param>
        /// <param name="top">Die maximale Anzahl zu verarbeitender Artikel oder null.</param>
        /// <returns>Die Menge der Datenobjekte als Observable-Collection.</returns>
        public ObservableCollection<Brie> ErmittleZuVerarbeitendeArtikelAnhandKeyBrik(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, int? top)
        {
            // Only the TOP placeholder is replaced here, and the where placeholders stay in the
            // text handed on. For example, top = 50 yields "SELECT DISTINCT TOP 50 brie_key_agru",
            // while null removes the placeholder, so all matching keys are taken. top = 0 gives
            // TOP 0, which selects no keys and so returns no rows. The value is an int, so only a
            // number reaches the SQL text.
            var sql = _SqlSelectHoleZuVerarbeitendeArtikel.Replace(_SelectTopPlatzhalter, top == null ? string.Empty : $"TOP {top}");
            // The partly filled text and the original criteria go together to the base helper,
            // which produces the collection of Brie objects.
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, sql);
        }

        /// <summary>
        /// Ermittelt die Anzahl der noch zu verarbeitenden Artikel.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <param name="filterkriterien">Die anzuwendenden Filterkriterien.</param>
        /// <returns>Die Anzahl der noch zu verarbeitenden Artikel.</returns>
        public int ErmittleAnzahlNochZuVerarbeitendeArtikel(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            // Converts the criteria into a where-clause text and a matching parameter list. These
            // take the place that _HoleAlleFuerFilter fills in the other query methods.
            var wandler = new FilterWandler();
            wandler.Wandle(filterkriterien);
            // The count statement references @Mandant, and the criteria carry no tenant. The
            // tenant is therefore added to the list built from the criteria, so one list serves
            // both.
            wandler.Parameterliste.Add("@Mandant", serverParameter.Mandant);
            // The where text is put directly after the statement's "AND ". For example, a
            // condition "brie_importstatus = @p0" produces "... WHERE brie_mandant = @Mandant AND
            // brie_importstatus = @p0".
            var sql = _SqlSelectHoleAnzahNochZuVerarbeitendeArtikel.Replace(_WherePlatzhalter, wandler.WhereStatement);
            // COUNT returns an int in SQL Server, so the boxed scalar can be unboxed straight to
            // int. For example, keys 7, 7 and 9 give 2.
            return (int)Abfragen.ErmittleWertAusStatement(serverParameter, sql, wandler.Parameterliste);
        }
        #endregion

        #region Generierte Abfragen
        /// <summary>
        /// Definiert die Sql-Abfragen für den aktuellen Datenmapper.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The list statements bind the tenant as @Mandant, while the single-record statements
            // use @BrieMandant and @BrieKeyBrie. Those names match the parameter arrays built from
            // an element.
            _SqlSelectAlle = " SELECT * FROM dbo.brie WHERE brie_mandant = @Mandant";

            // A record is identified by tenant plus brie_key_brie together. Either value alone can
            // match rows of another record.
            _SqlSelectEinen = " SELECT * FROM dbo.brie WHERE brie_mandant = @BrieMandant" +
            "   AND brie_key_brie = @BrieKeyBrie";

            // Uses exactly the two parameters that _ErstelleParameterListeFuerLoeschung supplies.
            _SqlDelete = " DELETE FROM dbo.brie WHERE brie_mandant = @BrieMandant" +
            "   AND brie_key_brie = @BrieKeyBrie";

            // Sets every column except brie_mandant and brie_key_brie, which only serve in the
            // WHERE clause to find the row, so an update cannot move a record to another tenant or
            // key. The parameters come from the same array as the insert, and the SET order does
            // not matter because the values are bound by name.
            _SqlUpdate = " UPDATE dbo.brie" +
            "    SET brie_hersteller_nr = @BrieHerstellerNr, " +
            "       brie_hersteller_bez = @BrieHerstellerBez, " +
            "       brie_hersteller_GLN = @BrieHerstellerGLN, " +
            "       brie_anr = @BrieAnr, " +
            "       brie_hersteller_anr = @BrieHerstellerAnr, " +
            "       brie_vedes_anr = @BrieVedesAnr, " +
            "       brie_modell = @BrieModell, " +
            "       brie_gg = @BrieGg, " +
            "       brie_ek_brutto = @BrieEkBrutto, " +
            "       brie_ek_netto = @BrieEkNetto, " +
            "       brie_vk_soll = @BrieVkSoll, " +
            "       brie_vk_redu = @BrieVkRedu, " +
            "       brie_uvp = @BrieUvp, " +
            "       brie_mwst_proz = @BrieMwstProz, " +
            "       brie_warengrp = @BrieWarengrp, " +
            "       brie_bildname = @BrieBildname, " +
            "       brie_matchcode = @BrieMatchcode, " +
            "       brie_groesse = @BrieGroesse, " +
            "       brie_grps_druck = @BrieGrpsDruck, " +
            "       brie_grps_int_pos = @BrieGrpsIntPos, " +
            "       brie_hersteller_GTIN = @BrieHerstellerGTIN, " +
            "       brie_etikettenbarcode = @BrieEtikettenbarcode, " +
            "       brie_bestand = @BrieBestand, " +
            "       brie_weit_weite = @BrieWeitWeite, " +
            "       brie_weit_bez = @BrieWeitBez, " +
            "       brie_erle_erlebnis = @BrieErleErlebnis, " +
            "       brie_erle_bez = @BrieErleBez, " +
            "       brie_absa_absa = @BrieAbsaAbsa, " +
            "       brie_absa_bez = @BrieAbsaBez, " +
            "       brie_form_form = @BrieFormForm, " +
            "       brie_form_bez = @BrieFormBez, " +
            "       brie_sohl_sohle = @BrieSohlSohle, " +
            "       brie_sohl_bez = @BrieSohlBez, " +
            "       brie_futt_futter = @BrieFuttFutter, " +
            "       brie_futt_bez = @BrieFuttBez, " +
            "       brie_matr_matr = @BrieMatrMatr, " +
            "       brie_matr_bez = @BrieMatrBez, " +
            "       brie_farb_farbe = @BrieFarbFarbe, " +
            "       brie_farb_bez = @BrieFarbBez, " +
            "       brie_key_saison = @BrieKeySaison, " +
            "       brie_sais_sais = @BrieSaisSais, " +
            "       brie_original_fabbez = @BrieOriginalFabbez, " +
            "       brie_original_matrbez = @BrieOriginalMatrbez, " +
            "       brie_trmk_trademark = @BrieTrmkTrademark, " +
            "       brie_trmk_bez = @BrieTrmkBez, " +
            "       brie_key_stkz = @BrieKeyStkz, " +
            "       brie_stkz_stkz = @BrieStkzStkz, " +
            "       brie_stkz_bez = @BrieStkzBez, " +
            "       brie_key_kond = @BrieKeyKond, " +
            "       brie_kond_kond = @BrieKondKond, " +
            "       brie_kond_bez = @BrieKondBez, " +
            "       brie_festpreis = @BrieFestpreis, " +
            "       brie_kein_etikett = @BrieKeinEtikett, " +
            "       brie_sortiert = @BrieSortiert, " +
            "       brie_min_bestellwert = @BrieMinBestellwert, " +
            "       brie_min_bestellmenge = @BrieMinBestellmenge, " +
            "       brie_bemerkung = @BrieBemerkung, " +
            "       brie_ek_abwicklung = @BrieEkAbwicklung, " +
            "       brie_shoptext = @BrieShoptext, " +
            "       brie_onlineartikel = @BrieOnlineartikel, " +
            "       brie_etiketten_typ = @BrieEtikettenTyp, " +
            "       brie_werbemittel = @BrieWerbemittel, " +
            "       brie_key_serv = @BrieKeyServ, " +
            "       brie_serv_bez = @BrieServBez, " +
            "       brie_fehlermeldung = @BrieFehlermeldung, " +
            "       brie_importstatus = @BrieImportstatus, " +
            "       brie_key_agru = @BrieKeyAgru, " +
            "       brie_key_aaus = @BrieKeyAaus, " +
            "       brie_key_lief = @BrieKeyLief, " +
            "       brie_pos_ref = @BriePosRef, " +
            "       brie_editor = @BrieEditor, " +
            "       brie_editdat = @BrieEditdat, " +
            "       brie_originalzeile = @BrieOriginalzeile, " +
            "       brie_key_brik = @BrieKeyBrik, " +
            "       brie_filiale = @BrieFiliale, " +
            "       brie_FedasHerkunft = @BrieFedasHerkunft, " +
            "       brie_FedasRefGG = @BrieFedasRefGG, " +
            "       brie_serv_serv = @BrieServServ, " +
            "       brie_saisonname = @BrieSaisonname" +
            " WHERE brie_mandant = @BrieMandant" +
            "   AND brie_key_brie = @BrieKeyBrie";

            // Taken by itself, this text removes every brie row of the tenant. Only further
            // conditions narrow it.
            _SqlDeleteFuerFilter = " DELETE FROM dbo.brie WHERE brie_mandant = @Mandant";
        }
        #endregion



        /// <summary>
        /// Prüft das übergebene Element auf ungültige Schlüsselwerte.
        /// </summary>
        /// <param name="element">Das zu prüfende Element.</param>
        protected override void _PruefeSchluesselFelder(Brie element)
        {
            // Only the tenant is checked, and a value of 0 or less is rejected. brie_key_brie is
            // not checked, so an element whose key has not been set still passes.
            if (element.brie_mandant <= 0)
            {
                // Thrown without a message or parameter name, so callers see only the exception
                // type.
                throw new ArgumentException();
            }
        }



        /// <summary>
        /// Erzeugt aus einem Datensatz ein fehlerfreies Datenobjekt.
        /// </summary>
        /// <param name="datensatz">Der zu konvertierende Datensatz.</param>
        /// <returns>Ein Datenobjekt, welches von Fehlern bereinigt das angeforderte Objekt repräsentiert.</returns>
        public override Brie ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each value is read by column name, so the column order of a statement does not
            // matter, but every name below must be present in its result. This is why the EAN
            // query re-aliases its computed columns.
            var element = new Brie();

            // Read as byte. The same value is later checked by _PruefeSchluesselFelder and bound
            // as @BrieMandant.
            element.brie_mandant = _ErmittleWert<byte>(datensatz, "brie_mandant");
            element.brie_key_brie = _ErmittleWert<int>(datensatz, "brie_key_brie");
            element.brie_hersteller_nr = _ErmittleWert<decimal?>(datensatz, "brie_hersteller_nr");
            element.brie_hersteller_bez = _ErmittleWert<string>(datensatz, "brie_hersteller_bez");
            // The column name keeps the upper-case GLN from the table, while the property is
            // lower-case. The lookup goes by the column name.
            element.brie_hersteller_gln = _ErmittleWert<string>(datensatz, "brie_hersteller_GLN");
            // In the EAN-enriched query this column is the ISNULL alias, so it holds the agru
            // article number when a match exists.
            element.brie_anr = _ErmittleWert<string>(datensatz, "brie_anr");
            element.brie_hersteller_anr = _ErmittleWert<string>(datensatz, "brie_hersteller_anr");
            element.brie_vedes_anr = _ErmittleWert<string>(datensatz, "brie_vedes_anr");
            element.brie_modell = _ErmittleWert<string>(datensatz, "brie_modell");
            element.brie_gg = _ErmittleWert<string>(datensatz, "brie_gg");
            // Read as non-nullable decimal, unlike the other price columns, which are read as
            // decimal?.
            element.brie_ek_brutto = _ErmittleWert<decimal>(datensatz, "brie_ek_brutto");
            element.brie_ek_netto = _ErmittleWert<decimal?>(datensatz, "brie_ek_netto");
            element.brie_vk_soll = _ErmittleWert<decimal?>(datensatz, "brie_vk_soll");
            element.brie_vk_redu = _ErmittleWert<decimal?>(datensatz, "brie_vk_redu");
            element.brie_uvp = _ErmittleWert<decimal?>(datensatz, "brie_uvp");
            element.brie_mwst_proz = _ErmittleWert<decimal?>(datensatz, "brie_mwst_proz");
            element.brie_warengrp = _ErmittleWert<string>(datensatz, "brie_warengrp");
            element.brie_bildname = _ErmittleWert<string>(datensatz, "brie_bildname");
            // Read as int?. In the EAN-enriched query the value may come from agru_matchcode
            // instead of brie's own column.
            element.brie_matchcode = _ErmittleWert<int?>(datensatz, "brie_matchcode");
            element.brie_groesse = _ErmittleWert<string>(datensatz, "brie_groesse");
            element.brie_grps_druck = _ErmittleWert<string>(datensatz, "brie_grps_druck");
            element.brie_grps_int_pos = _ErmittleWert<int?>(datensatz, "brie_grps_int_pos");
            element.brie_hersteller_gtin = _ErmittleWert<string>(datensatz, "brie_hersteller_GTIN");
            element.brie_etikettenbarcode = _ErmittleWert<string>(datensatz, "brie_etikettenbarcode");
            element.brie_bestand = _ErmittleWert<decimal?>(datensatz, "brie_bestand");
            element.brie_weit_weite = _ErmittleWert<string>(datensatz, "brie_weit_weite");
            element.brie_weit_bez = _ErmittleWert<string>(datensatz, "brie_weit_bez");
            element.brie_erle_erlebnis = _ErmittleWert<string>(datensatz, "brie_erle_erlebnis");
            element.brie_erle_bez = _ErmittleWert<string>(datensatz, "brie_erle_bez");
            element.brie_absa_absa = _ErmittleWert<string>(datensatz, "brie_absa_absa");
            element.brie_absa_bez = _ErmittleWert<string>(datensatz, "brie_absa_bez");
            element.brie_form_form = _ErmittleWert<string>(datensatz, "brie_form_form");
            element.brie_form_bez = _ErmittleWert<string>(datensatz, "brie_form_bez");
            element.brie_sohl_sohle = _ErmittleWert<string>(datensatz, "brie_sohl_sohle");
            element.brie_sohl_bez = _ErmittleWert<string>(datensatz, "brie_sohl_bez");
            element.brie_futt_futter = _ErmittleWert<string>(datensatz, "brie_futt_futter");
            element.brie_futt_bez = _ErmittleWert<string>(datensatz, "brie_futt_bez");
            element.brie_matr_matr = _ErmittleWert<string>(datensatz, "brie_matr_matr");
            element.brie_matr_bez = _ErmittleWert<string>(datensatz, "brie_matr_bez");
            element.brie_farb_farbe = _ErmittleWert<string>(datensatz, "brie_farb_farbe");
            element.brie_farb_bez = _ErmittleWert<string>(datensatz, "brie_farb_bez");
            element.brie_key_saison = _ErmittleWert<int?>(datensatz, "brie_key_saison");
            element.brie_sais_sais = _ErmittleWert<decimal?>(datensatz, "brie_sais_sais");
            element.brie_original_fabbez = _ErmittleWert<string>(datensatz, "brie_original_fabbez");
            element.brie_original_matrbez = _ErmittleWert<string>(datensatz, "brie_original_matrbez");
            element.brie_trmk_trademark = _ErmittleWert<string>(datensatz, "brie_trmk_trademark");
            element.brie_trmk_bez = _ErmittleWert<string>(datensatz, "brie_trmk_bez");
            element.brie_key_stkz = _ErmittleWert<int?>(datensatz, "brie_key_stkz");
            element.brie_stkz_stkz = _ErmittleWert<string>(datensatz, "brie_stkz_stkz");
            element.brie_stkz_bez = _ErmittleWert<string>(datensatz, "brie_stkz_bez");
            element.brie_key_kond = _ErmittleWert<int?>(datensatz, "brie_key_kond");
            element.brie_kond_kond = _ErmittleWert<string>(datensatz, "brie_kond_kond");
            element.brie_kond_bez = _ErmittleWert<string>(datensatz, "brie_kond_bez");
            element.brie_festpreis = _ErmittleWert<bool>(datensatz, "brie_festpreis");
            element.brie_kein_etikett = _ErmittleWert<bool>(datensatz, "brie_kein_etikett");
            element.brie_sortiert = _ErmittleWert<bool>(datensatz, "brie_sortiert");
            element.brie_min_bestellwert = _ErmittleWert<decimal?>(datensatz, "brie_min_bestellwert");
            element.brie_min_bestellmenge = _ErmittleWert<int?>(datensatz, "brie_min_bestellmenge");
            // In the EAN-enriched query this column arrives as VARCHAR(MAX) under its original
            // name, so the same string read works for every statement.
            element.brie_bemerkung = _ErmittleWert<string>(datensatz, "brie_bemerkung");
            element.brie_ek_abwicklung = _ErmittleWert<string>(datensatz, "brie_ek_abwicklung");
            // Converted to VARCHAR(MAX) in the EAN query, just like brie_bemerkung, and read the
            // same way.
            element.brie_shoptext = _ErmittleWert<string>(datensatz, "brie_shoptext");
            element.brie_onlineartikel = _ErmittleWert<bool>(datensatz, "brie_onlineartikel");
            element.brie_etiketten_typ = _ErmittleWert<string>(datensatz, "brie_etiketten_typ");
            element.brie_werbemittel = _ErmittleWert<string>(datensatz, "brie_werbemittel");
            element.brie_key_serv = _ErmittleWert<int?>(datensatz, "brie_key_serv");
            element.brie_serv_bez = _ErmittleWert<string>(datensatz, "brie_serv_bez");
            element.brie_fehlermeldung = _ErmittleWert<string>(datensatz, "brie_fehlermeldung");
            // The import status is read as a byte and is written back unchanged through
            // @BrieImportstatus.
            element.brie_importstatus = _ErmittleWert<byte>(datensatz, "brie_importstatus");
            // This is the article key that the batch and count queries group by. In the EAN query
            // it may come from aean_key_agru.
            element.brie_key_agru = _ErmittleWert<int>(datensatz, "brie_key_agru");
            element.brie_key_aaus = _ErmittleWert<byte>(datensatz, "brie_key_aaus");
            element.brie_key_lief = _ErmittleWert<int>(datensatz, "brie_key_lief");
            // Read as byte. In the EAN query it may come from aean_pos_ref.
            element.brie_pos_ref = _ErmittleWert<byte>(datensatz, "brie_pos_ref");
            element.brie_editor = _ErmittleWert<int>(datensatz, "brie_editor");
            // Read as non-nullable DateTime and stored back through @BrieEditdat.
            element.brie_editdat = _ErmittleWert<DateTime>(datensatz, "brie_editdat");
            element.brie_originalzeile = _ErmittleWert<string>(datensatz, "brie_originalzeile");
            element.brie_key_brik = _ErmittleWert<int>(datensatz, "brie_key_brik");
            element.brie_filiale = _ErmittleWert<decimal?>(datensatz, "brie_filiale");
            // Read as byte? with the column's mixed-case name, while the property name is
            // lower-case.
            element.brie_fedasherkunft = _ErmittleWert<byte?>(datensatz, "brie_FedasHerkunft");
            element.brie_fedasrefgg = _ErmittleWert<string>(datensatz, "brie_FedasRefGG");
            element.brie_serv_serv = _ErmittleWert<string>(datensatz, "brie_serv_serv");
            element.brie_saisonname = _ErmittleWert<string>(datensatz, "brie_saisonname");

            // Set last, after every field has been filled from the row.
            element.Status = ElementStatus.Bereitgestellt;
            // The caller receives a fully populated object with its status set.
            return element;
        }



        /// <summary>
        /// Erzeugt aus einem Datenobjekt ein Sql-Parameter-Array zur Speicherung.
        /// </summary>
        /// <param name="element">Das zu speichernde Datenobjekt.</param>
        /// <returns>Ein passendes Sql-Parameter-Array.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Brie element)
        {
            // Serves both insert and update, so it must contain every @-name used in either text.
            // @BrieKeyBrie is needed for the update's WHERE clause, while the insert does not
            // reference it. Values are passed as the element holds them, and nullable properties
            // such as brie_ek_netto pass their null on.
            return new[]
	        {
	            Abfragen.ErzeugeParameter("@BrieMandant", element.brie_mandant),
	            Abfragen.ErzeugeParameter("@BrieKeyBrie", element.brie_key_brie),
	            Abfragen.ErzeugeParameter("@BrieHerstellerNr", element.brie_hersteller_nr),
	            Abfragen.ErzeugeParameter("@BrieHerstellerBez", element.brie_hersteller_bez),
	            Abfragen.ErzeugeParameter("@BrieHerstellerGLN", element.brie_hersteller_gln),
	            Abfragen.ErzeugeParameter("@BrieAnr", element.brie_anr),
	            Abfragen.ErzeugeParameter("@BrieHerstellerAnr", element.brie_hersteller_anr),
	            Abfragen.ErzeugeParameter("@BrieVedesAnr", element.brie_vedes_anr),
	            Abfragen.ErzeugeParameter("@BrieModell", element.brie_modell),
	            Abfragen.ErzeugeParameter("@BrieGg", element.brie_gg),
	            Abfragen.ErzeugeParameter("@BrieEkBrutto", element.brie_ek_brutto),
	            Abfragen.ErzeugeParameter("@BrieEkNetto", element.brie_ek_netto),
	            Abfragen.ErzeugeParameter("@BrieVkSoll", element.brie_vk_soll),
	            Abfragen.ErzeugeParameter("@BrieVkRedu", element.brie_vk_redu),
	            Abfragen.ErzeugeParameter("@BrieUvp", element.brie_uvp),
	            Abfragen.ErzeugeParameter("@BrieMwstProz", element.brie_mwst_proz),
	            Abfragen.ErzeugeParameter("@BrieWarengrp", element.brie_warengrp),
	            Abfragen.ErzeugeParameter("@BrieBildname", element.brie_bildname),
	            Abfragen.ErzeugeParameter("@BrieMatchcode", element.brie_matchcode),
	            Abfragen.ErzeugeParameter("@BrieGroesse", element.brie_groesse),
	            Abfragen.ErzeugeParameter("@BrieGrpsDruck", element.brie_grps_druck),
	            Abfragen.ErzeugeParameter("@BrieGrpsIntPos", element.brie_grps_int_pos),
	            Abfragen.ErzeugeParameter("@BrieHerstellerGTIN", element.brie_hersteller_gtin),
	            Abfragen.ErzeugeParameter("@BrieEtikettenbarcode", element.brie_etikettenbarcode),
	            Abfragen.ErzeugeParameter("@BrieBestand", element.brie_bestand),
	            Abfragen.ErzeugeParameter("@BrieWeitWeite", element.brie_weit_weite),
	            Abfragen.ErzeugeParameter("@BrieWeitBez", element.brie_weit_bez),
	            Abfragen.ErzeugeParameter("@BrieErleErlebnis", element.brie_erle_erlebnis),
	            Abfragen.ErzeugeParameter("@BrieErleBez", element.brie_erle_bez),
	            Abfragen.ErzeugeParameter("@BrieAbsaAbsa", element.brie_absa_absa),
	            Abfragen.ErzeugeParameter("@BrieAbsaBez", element.brie_absa_bez),
	            Abfragen.ErzeugeParameter("@BrieFormForm", element.brie_form_form),
	            Abfragen.ErzeugeParameter("@BrieFormBez", element.brie_form_bez),
	            Abfragen.ErzeugeParameter("@BrieSohlSohle", element.brie_sohl_sohle),
	            Abfragen.ErzeugeParameter("@BrieSohlBez", element.brie_sohl_bez),
	            Abfragen.ErzeugeParameter("@BrieFuttFutter", element.brie_futt_futter),
	            Abfragen.ErzeugeParameter("@BrieFuttBez", element.brie_futt_bez),
	            Abfragen.ErzeugeParameter("@BrieMatrMatr", element.brie_matr_matr),
	            Abfragen.ErzeugeParameter("@BrieMatrBez", element.brie_matr_bez),
	            Abfragen.ErzeugeParameter("@BrieFarbFarbe", element.brie_farb_farbe),
	            Abfragen.ErzeugeParameter("@BrieFarbBez", element.brie_farb_bez),
	            Abfragen.ErzeugeParameter("@BrieKeySaison", element.brie_key_saison),
	            Abfragen.ErzeugeParameter("@BrieSaisSais", element.brie_sais_sais),
	            Abfragen.ErzeugeParameter("@BrieOriginalFabbez", element.brie_original_fabbez),
	            Abfragen.ErzeugeParameter("@BrieOriginalMatrbez", element.brie_original_matrbez),
	            Abfragen.ErzeugeParameter("@BrieTrmkTrademark", element.brie_trmk_trademark),
	            Abfragen.ErzeugeParameter("@BrieTrmkBez", element.brie_trmk_bez),
	            Abfragen.ErzeugeParameter("@BrieKeyStkz", element.brie_key_stkz),
	            Abfragen.ErzeugeParameter("@BrieStkzStkz", element.brie_stkz_stkz),
	            Abfragen.ErzeugeParameter("@BrieStkzBez", element.brie_stkz_bez),
	            Abfragen.ErzeugeParameter("@BrieKeyKond", element.brie_key_kond),
	            Abfragen.ErzeugeParameter("@BrieKondKond", element.brie_kond_kond),
	            Abfragen.ErzeugeParameter("@BrieKondBez", element.brie_kond_bez),
	            Abfragen.ErzeugeParameter("@BrieFestpreis", element.brie_festpreis),
	            Abfragen.ErzeugeParameter("@BrieKeinEtikett", element.brie_kein_etikett),
	            Abfragen.ErzeugeParameter("@BrieSortiert", element.brie_sortiert),
	            Abfragen.ErzeugeParameter("@BrieMinBestellwert", element.brie_min_bestellwert),
	            Abfragen.ErzeugeParameter("@BrieMinBestellmenge", element.brie_min_bestellmenge),
	            Abfragen.ErzeugeParameter("@BrieBemerkung", element.brie_bemerkung),
	            Abfragen.ErzeugeParameter("@BrieEkAbwicklung", element.brie_ek_abwicklung),
	            Abfragen.ErzeugeParameter("@BrieShoptext", element.brie_shoptext),
	            Abfragen.ErzeugeParameter("@BrieOnlineartikel", element.brie_onlineartikel),
	            Abfragen.ErzeugeParameter("@BrieEtikettenTyp", element.brie_etiketten_typ),
	            Abfragen.ErzeugeParameter("@BrieWerbemittel", element.brie_werbemittel),
	            Abfragen.ErzeugeParameter("@BrieKeyServ", element.brie_key_serv),
	            Abfragen.ErzeugeParameter("@BrieServBez", element.brie_serv_bez),
	            Abfragen.ErzeugeParameter("@BrieFehlermeldung", element.brie_fehlermeldung),
	            Abfragen.ErzeugeParameter("@BrieImportstatus", element.brie_importstatus),
	            Abfragen.ErzeugeParameter("@BrieKeyAgru", element.brie_key_agru),
	            Abfragen.ErzeugeParameter("@BrieKeyAaus", element.brie_key_aaus),
	            Abfragen.ErzeugeParameter("@BrieKeyLief", element.brie_key_lief),
	            Abfragen.ErzeugeParameter("@BriePosRef", element.brie_pos_ref),
	            Abfragen.ErzeugeParameter("@BrieEditor", element.brie_editor),
	            Abfragen.ErzeugeParameter("@BrieEditdat", element.brie_editdat),
	            Abfragen.ErzeugeParameter("@BrieOriginalzeile", element.brie_originalzeile),
	            Abfragen.ErzeugeParameter("@BrieKeyBrik", element.brie_key_brik),
	            Abfragen.ErzeugeParameter("@BrieFiliale", element.brie_filiale),
	            Abfragen.ErzeugeParameter("@BrieFedasHerkunft", element.brie_fedasherkunft),
	            Abfragen.ErzeugeParameter("@BrieFedasRefGG", element.brie_fedasrefgg),
	            Abfragen.ErzeugeParameter("@BrieServServ", element.brie_serv_serv),
	            Abfragen.ErzeugeParameter("@BrieSaisonname", element.brie_saisonname)
	        };
        }


        /// <summary>
        /// Erzeugt aus einem Datenobjekt ein Sql-Parameter-Array zum Löschen.
        /// </summary>
        /// <param name="element">Das zu löschende Datenobjekt.</param>
        /// <returns>Ein passendes Sql-Parameter-Array.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Brie element)
        {
            // Only the two key values are needed, and they match the WHERE clauses of _SqlDelete
            // and _SqlSelectEinen.
            return new[]
	        {
	            Abfragen.ErzeugeParameter("@BrieMandant", element.brie_mandant),
	            Abfragen.ErzeugeParameter("@BrieKeyBrie", element.brie_key_brie)
	        };
        }
        

        /// <summary>
        /// Validiert die übergebene Entität und setzt ggf. die entitätsgebundene Fehlermeldung.
        /// </summary>
        /// <param name="element">Die zu validierende Entität.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Brie element)
        {
            // Each call creates a fresh BriePruefung and replaces AktuelleFehlermeldungen with its
            // result. Messages from an earlier element are therefore not kept.
            AktuelleFehlermeldungen = new BriePruefung().Pruefe(element);
        }
    }
}
