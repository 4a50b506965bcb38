/*
 * Loads the article overview list by building one SQL batch and turning each result record into a
 * MasArtikelUebersicht. HoleArtikelUebersichtFuer sets the culture and has the SQL builder produce
 * the field list, join and order text. It places them into the select template and then fills or
 * clears four supplement markers, depending on which property names the field list contains. The
 * batch selects up to _MaximaleAnzahlErgebnisse distinct rows into #temp, lets each active
 * supplement update #temp from stock, price and booking tables, and returns #temp.
 * ErzeugeDatenObjektAus maps one record to an object, and _AktualisiereDatenobjektAus then derives
 * key-plus-description display texts from it. Every query rewrites the shared _SqlSelectAlle text,
 * so calls on one instance depend on each running through in turn.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Einstellungenverwaltung;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Artikelübersicht Mapper
    /// </summary>
    public class MasArtikelUebersichtMapper : DatenMapper<MasArtikelUebersicht>, IMasArtikelUebersichtMapper
    {
        #region Felder

        /// <summary>
        /// Builds the field list, join and order-by text for one request. Erstelle must run before
        /// any of its Platzhalter properties are read. It also supplies the extra statement text
        /// for an encrypted database.
        /// </summary>
        private readonly IMasUebersichtSqlErsteller _SqlErsteller;

        /// <summary>
        /// Used once per query to switch the culture to the caller's language before any SQL or
        /// text is built.
        /// </summary>
        private readonly IWinWaResourcenManager _WinWaResourcenManager;

        /// <summary>
        /// Turns a row's online sales and return counts into the return ratio in
        /// _ErmittleRetourenquote.
        /// </summary>
        private readonly IKennzahlenBerechner _KennzahlenBerechner;

        /// <summary>
        /// Row cap written into the TOP {0} slot of the select. The constructor and
        /// InitialisiereMapper both set it to 250.
        /// </summary>
        private int _MaximaleAnzahlErgebnisse;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Gibt die maximale Anzahl der Zeilen on der liste der Artikelübersichtsfelder zurück,
        /// </summary>
        /// <value>The maximale anzahl ergebnisse.</value>
        public int MaximaleAnzahlErgebnisse
        {
            get => _MaximaleAnzahlErgebnisse;
            // Accepts any value without checks. It only takes effect in the string.Format of the
            // next HoleArtikelUebersichtFuer call, and a later InitialisiereMapper puts it back to
            // 250. With 0, the TOP clause lets no rows into #temp, so every supplement and the
            // final SELECT work on an empty table.
            set => _MaximaleAnzahlErgebnisse = value;
        }
     

        #endregion

        #region Methoden

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MasArtikelUebersichtMapper"/> Klasse.
        /// </summary>
        public MasArtikelUebersichtMapper()
            : this(new MasUebersichtSqlErsteller(new MasListenDefinitionen(new List<Aein>()), new FilterJoinsMasArtikelUebersicht(false), false), new WinWaResourcenManager(), new KennzahlenBerechner())
        {
            // Wird von der Factorymethode verwendet und erzeugt die Mitarbeiter, die der andere Konstruktor erhält.
        }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MasArtikelUebersichtMapper"/> Klasse.
        /// </summary>
        /// <param name="sqlErsteller">SQL Statement Ersteller</param>
        /// <param name="winWaResourcenManager">Winwa Ressourcen Manager</param>
        /// <param name="kennzahlenBerechner">Kennzahlen Berechner</param>
        public MasArtikelUebersichtMapper( IMasUebersichtSqlErsteller sqlErsteller, IWinWaResourcenManager winWaResourcenManager, IKennzahlenBerechner kennzahlenBerechner)
        {
            // Stored without null checks. HoleArtikelUebersichtFuer dereferences all three
            // collaborators, so a null passed here only fails at the first query.
            _SqlErsteller = sqlErsteller;

            // Default cap of 250 rows; InitialisiereMapper repeats this assignment.
            _MaximaleAnzahlErgebnisse = 250;

            _WinWaResourcenManager = winWaResourcenManager;
            _KennzahlenBerechner = kennzahlenBerechner;
        }

        /// <summary>
        /// Initialisiert den Mapper.
        /// </summary>
        /// <param name="dbZugriff">Datenbank Zugriffsobjekt</param>
        public override void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            // Resets any cap set through MaximaleAnzahlErgebnisse before initialization, so a
            // custom limit must be set after this call to survive.
            _MaximaleAnzahlErgebnisse = 250;

            base.InitialisiereMapper(dbZugriff);
        }

        /// <summary>
        /// Holt die Artikelübersicht für den Filter aus der DB
        /// </summary>
        /// <param name="parameter">Die Server parameter</param>
        /// <param name="filter">Der Filter</param>
        /// <param name="ergebnisSpalten">Die Spalten</param>
        /// <param name="listenDefinitionen">Listen definitionen für SQL.</param>
        /// <returns>Die Daten</returns>
        public ObservableCollection<MasArtikelUebersicht> HoleArtikelUebersichtFuer(ServerParameter parameter,
                                                                                   IList<Filterkriterium> filter,
                                                                                   IList<Aein> ergebnisSpalten,
                                                                                   ArtikellistenDefinitionen listenDefinitionen)
        {
            // Set first so that everything built afterwards for this request, including any texts
            // the builder produces, uses the caller's language.
            _WinWaResourcenManager.SetzeKulturAusSprache(parameter.Sprache);

            // Fills the builder's PlatzhalterFeldListe, PlatzhalterJoin and PlatzhalterOrderBy for
            // this filter and column set. Every later step, including the four supplement checks,
            // reads these values.
            _SqlErsteller.Erstelle(parameter, filter, ergebnisSpalten, listenDefinitionen);
            // An empty field list would leave a SELECT with no columns, so the database is not
            // contacted at all in that case.
            if (string.IsNullOrEmpty(_SqlErsteller.PlatzhalterFeldListe))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.FEHLER, "Fehler beim Ermittlen der FeldListe.", parameter.UserId, nameof(MasArtikelUebersichtMapper));
                // The caller gets an empty collection rather than an exception, so this failure
                // shows only in the log entry written just before.
                return new ObservableCollection<MasArtikelUebersicht>();
            }

            // Produces the batch text from the template, with each of the four supplement blocks
            // either inserted or removed according to the field list.
            _ErsetzeDiePlatzhalterInSelectStatement(parameter);

            // The encryption addition is applied to the filled text before formatting, so whatever
            // it adds also passes through string.Format on the next line.
            string mitVersSql = _SqlErsteller.ErgaenzeStatementWennVerschluesselteDb(_SqlSelectAlle);
            // Only {0} is expected in the text, and the cap replaces it, giving TOP 250 by
            // default. Any other literal brace in the template, in the inserted fragments or in
            // the encryption addition would make string.Format throw a FormatException unless
            // doubled.
            mitVersSql = string.Format(mitVersSql, _MaximaleAnzahlErgebnisse);

            // Runs the finished batch together with the filter. The closing SELECT * FROM #temp in
            // the template delivers the rows.
            return _HoleAlleFuerFilter(parameter, filter, mitVersSql);
        }

        private void _ErsetzeDiePlatzhalterInSelectStatement(ServerParameter parameter)
        {
            // Replace changes _SqlSelectAlle itself, so the markers of _DefiniereGenerierteSqlStatements
            // are restored first. Field list, join and order come straight from the SQL builder and
            // must be set before this runs.
            _Initialisiere();
            // The field list becomes the column set of #temp. The supplement UPDATEs write into
            // columns such as EkBrutto or Dispo, which exist only if this list selects them, so
            // each block is switched on by searching this same list. The template also indexes
            // #temp on agru_key_agru and aaus_key_aaus, and every supplement matches on that pair,
            // so the list must include both columns.
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterFeldListe>>", _SqlErsteller.PlatzhalterFeldListe);
            // The join text follows FROM dbo.agru and must provide every table that the field list
            // draws columns from.
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterJoin>>", _SqlErsteller.PlatzhalterJoin);
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterOrderBy>>", _SqlErsteller.PlatzhalterOrderBy);

            // The call order here does not decide the execution order. Each call only replaces its
            // own marker, and the template fixes the batch order as stock, price, online returns,
            // then UmsatzPlus.
            _ErweitereDerSelectStatementUmDieMengen();
            _ErweitereDerSelectStatementUmDiePreise();
            _ErweitereDerSelectStatementUmDieRetouren();
            _ErweitereDerSelectStatementUmDieUmsatzPlus();
        }

        /// <summary>
        /// Adds the purchase and sales price block when any of EkBrutto, EkNetto, VkSoll, VkRedu or
        /// VkEmpf is found in the field list; otherwise the marker is removed.
        /// </summary>
        private void _ErweitereDerSelectStatementUmDiePreise()
        {
            // Each property name is searched for in the field list text, and an index of zero or
            // more counts as requested. One match is enough to load all five price columns,
            // because the block always updates them together.
            bool wirdArtikelVkPreiseGeladen = _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.EkBrutto), true) >= 0 ||
                                              _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.EkNetto), true) >= 0 ||
                                              _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.VkSoll), true) >= 0 ||
                                              _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.VkRedu), true) >= 0 ||
                                              _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.VkEmpf), true) >= 0;

            if (wirdArtikelVkPreiseGeladen)
            {
                // For each #temp row, the block takes the arek rows with the latest arek_ab not
                // after GETDATE(), keeps the lowest arek_pos_ref among them, and joins arvk for
                // branch 0 with the same arek_pos_ref and arek_ab. For example, with price rows
                // dated last month, last week and next month, the row from last week wins. Both
                // joins are LEFT joins, so an article without price rows still lands in #preis
                // with NULL prices.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterPreis>>", @"SELECT arek_key_agru, arek_key_aaus,
	       arek_brutto AS EkB, arek_netto AS EkN, arvk_vk_soll AS VkS, arvk_vk_redu AS VkR, arvk_mond AS VkE
	 INTO #preis
	 FROM #temp LEFT OUTER JOIN dbo.arek WITH (NOLOCK)
	    ON arek_mandant = @Mandant
	   AND arek_key_agru = agru_key_agru
	   AND arek_key_aaus = aaus_key_aaus
	   AND arek_pos_ref  = (SELECT MIN(arek_pos_ref) FROM dbo.arek WITH (NOLOCK)
							 WHERE arek_key_agru  = agru_key_agru
							   AND arek_key_aaus  = aaus_key_aaus
							   AND arek_ab        = (SELECT MAX(arek_ab) FROM dbo.arek WITH (NOLOCK)
                            						  WHERE arek_key_agru = agru_key_agru
														AND arek_key_aaus = aaus_key_aaus
                              							AND arek_ab      <= GETDATE()))
	   AND arek_ab = (SELECT MAX(arek_ab) FROM dbo.arek WITH (NOLOCK)
					   WHERE arek_key_agru = agru_key_agru
						 AND arek_key_aaus = aaus_key_aaus
						 AND arek_ab      <= GETDATE())
	LEFT JOIN dbo.arvk WITH (NOLOCK)
		ON arvk_mandant = @Mandant
	   AND arvk_key_agru = agru_key_agru
	   AND arvk_key_aaus = aaus_key_aaus
	   AND arvk_key_fili = 0
	   AND arvk_pos_ref  = arek_pos_ref
	   AND arvk_ab = arek_ab

UPDATE #temp
	   SET EkBrutto = EkB,
	       EkNetto = EkN,
		   VkSoll = VkS,
		   VkRedu = VkR,
		   VkEmpf = VkE
	  FROM #preis #
      WHERE arek_key_agru = agru_key_agru AND arek_key_aaus = aaus_key_aaus
	
	DROP TABLE #preis
");
                // Returns early, so the removal below only runs when no price column was
                // requested.
                return;
            }

            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterPreis>>", string.Empty);
        }

        /// <summary>
        /// Adds the stock block when Dispo, Umsatz or Bestand is found. The block writes summed
        /// abes_m_bestand, abes_m_dispo and abes_m_verkauft into Bestand, Dispo and Umsatz.
        /// </summary>
        private void _ErweitereDerSelectStatementUmDieMengen()
        {
            // A whole-word search on the field list, so "Umsatz" does not match "UmsatzPlus".
            bool wirdDieMengeGeladen = _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.Dispo), true) >= 0 ||
                                       _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.Umsatz), true) >= 0 ||
                                       _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.Bestand), true) >= 0;

            if (wirdDieMengeGeladen)
            {
                // Only abes rows of the current client whose key pair exists in #temp are summed,
                // grouped per article and variant. For example, two abes rows with abes_m_bestand
                // 3 and 5 for one article give Bestand 8. #temp rows without any abes row are not
                // touched by the UPDATE and keep the value the field list selected.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterMenge>>", @"
	SELECT abes_key_agru, abes_key_aaus,
	       SUM(abes_m_bestand) AS Best, SUM(abes_m_dispo) AS Disp, SUM(abes_m_verkauft) AS Verk
	  INTO #best
	  FROM dbo.abes WITH (NOLOCK)
	 WHERE abes_mandant = @Mandant 
       AND EXISTS (SELECT 1 FROM #temp WHERE abes_key_agru = agru_key_agru AND abes_key_aaus = aaus_key_aaus)
	 GROUP BY abes_key_agru, abes_key_aaus

	UPDATE #temp
	   SET Dispo = Disp,
	       Umsatz = Verk,
		   Bestand = Best
	  FROM #best
	  WHERE abes_key_agru = agru_key_agru AND abes_key_aaus = aaus_key_aaus
	
	DROP TABLE #best
");
            }
            else
            {
                // Removing the marker keeps the literal angle-bracket text out of the SQL sent to
                // the server, where it would not parse.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterMenge>>", string.Empty);
            }
        }

        /// <summary>
        /// Adds the online sales block when OnlineVerkauf, OnlineRuecknahme or OnlineRetourenquote
        /// is found. The ratio is not computed in SQL: _ErmittleRetourenquote derives it per row
        /// from the two counts, so requesting only the ratio still loads both counts.
        /// </summary>
        private void _ErweitereDerSelectStatementUmDieRetouren()
        {
            bool wirdOnlineRetoureGeladen = _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.OnlineVerkauf), true) >= 0 ||
                                            _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.OnlineRuecknahme), true) >= 0 ||
                                            _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.OnlineRetourenquote), true) >= 0;

            if (wirdOnlineRetoureGeladen)
            {
                // Only bookings with bkor_bestandsart 'B' from branches flagged fili_onlinefiliale
                // = 1 count. Rows with bkor_buchart 9 go into Vk with the sign flipped, and rows
                // with 16 go into Ret unchanged. For example, type 9 bookings of -2 and -1 and a
                // type 16 booking of 1 give OnlineVerkauf 3 and OnlineRuecknahme 1.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterOnlineRetoure>>", @"
   SELECT bkor_key_agru, bkor_key_aaus,
	   SUM(CASE WHEN bkor_buchart = 9 THEN bkor_menge * -1 ELSE 0 END) AS Vk,
	   SUM(CASE WHEN bkor_buchart = 16 THEN bkor_menge ELSE 0 END) AS Ret
    INTO #onlinebest
    FROM dbo.bkor WITH (NOLOCK)
    WHERE bkor_mandant = @Mandant
      AND bkor_buchart IN (9, 16)
      AND bkor_bestandsart = 'B'
      AND EXISTS (SELECT 1 FROM dbo.fili WITH (NOLOCK) WHERE fili_mandant = bkor_mandant AND fili_key_fili = bkor_key_fili AND fili_onlinefiliale = 1) 
      AND EXISTS (SELECT 1 FROM #temp WHERE agru_key_agru = bkor_key_agru AND aaus_key_aaus = bkor_key_aaus)
    GROUP BY bkor_key_agru, bkor_key_aaus

	UPDATE #temp
	   SET OnlineVerkauf =  Vk,
	       OnlineRuecknahme = Ret
	  FROM #onlinebest
	  WHERE bkor_key_agru = agru_key_agru AND bkor_key_aaus = aaus_key_aaus

	DROP TABLE #onlinebest
");
            }
            else
            {
                // With no online column requested, the marker is removed and bkor is not read for
                // this block.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterOnlineRetoure>>", string.Empty);
            }
        }

        /// <summary>
        /// Adds the UmsatzPlus block only when that single name is found in the field list; no
        /// other column switches it on.
        /// </summary>
        private void _ErweitereDerSelectStatementUmDieUmsatzPlus()
        {
            var wirdUmsatzPlusGeladen = _SqlErsteller.PlatzhalterFeldListe.SafeIndexOf(nameof(MasArtikelUebersicht.UmsatzPlus), true) >= 0;

            if (wirdUmsatzPlusGeladen)
            {
                // Sums type 9 bookings with bkor_bestandsart 'B' over all branches, unlike the
                // online block, which keeps only online branches, and flips the sign: bookings of
                // -4 and -1 give UmsatzPlus 5. The UPDATE qualifies UmsatzPlus with the table name
                // on both sides because #temp and #umsatzplus both have a column of that name.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterUmsatzPlus>>", @"
   SELECT bkor_key_agru, bkor_key_aaus,
	   SUM(bkor_menge * -1) AS UmsatzPlus
    INTO #umsatzplus
    FROM dbo.bkor WITH (NOLOCK)
    WHERE bkor_mandant = @Mandant
      AND bkor_buchart = 9
      AND bkor_bestandsart = 'B'
      AND EXISTS (SELECT 1 FROM #temp WHERE agru_key_agru = bkor_key_agru AND aaus_key_aaus = bkor_key_aaus)
    GROUP BY bkor_key_agru, bkor_key_aaus

	UPDATE #temp
	   SET #temp.UmsatzPlus =  #umsatzplus.UmsatzPlus
	  FROM #umsatzplus
	  WHERE bkor_key_agru = agru_key_agru AND bkor_key_aaus = aaus_key_aaus

	DROP TABLE #umsatzplus
");
            }
            else
            {
                // Marker removed when UmsatzPlus is not requested.
                _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterUmsatzPlus>>", string.Empty);
            }
        }
        
        /// <summary>
        /// Erzeugt anhand des Ergebnis-Datenreihe-Objekts das Datenobjekt
        /// </summary>
        /// <param name="datensatz">Datensatz aus der DB</param>
        /// <returns>Artikelübersich</returns>
        public override MasArtikelUebersicht ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Every column is read by name whatever the field list selected, so a column absent
            // from this record is handled however _ErmittleWert handles it. lief_lief,
            // lief_lief_bevorzugt and aaus_lagernum are read as decimal and cast to int, which
            // cuts the fraction toward zero, so 12.9 becomes 12. A value outside the int range
            // throws an OverflowException.
            MasArtikelUebersicht artikelUebersicht = new MasArtikelUebersicht
            {
                #region Artikelübersicht

                aaus_key_aaus = _ErmittleWert<byte>(datensatz, "aaus_key_aaus"),
                agru_mandant = _ErmittleWert<byte>(datensatz, "agru_mandant"),
                agru_key_agru = _ErmittleWert<int>(datensatz, "agru_key_agru"),
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                lief_lief = (int)_ErmittleWert<decimal>(datensatz, "lief_lief"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                lief_lief_bevorzugt = (int)_ErmittleWert<decimal>(datensatz, "lief_lief_bevorzugt"),
                lief_kurz_bevorzugt = _ErmittleWert<string>(datensatz, "lief_kurz_bevorzugt"),
                aaus_bild_name = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                aaus_farbe = _ErmittleWert<string>(datensatz, "aaus_farbe"),
                farb_bez = _ErmittleWert<string>(datensatz, "farb_bez"),
                aaus_weite = _ErmittleWert<string>(datensatz, "aaus_weite"),
                weit_bez = _ErmittleWert<string>(datensatz, "weit_bez"),
                agru_trademark = _ErmittleWert<string>(datensatz, "agru_trademark"),
                trmk_bez = _ErmittleWert<string>(datensatz, "trmk_bez"),
                agru_warengrp = _ErmittleWert<string>(datensatz, "agru_warengrp"),
                wgru_bez = _ErmittleWert<string>(datensatz, "wgru_bez"),
                agru_fkat = _ErmittleWert<string>(datensatz, "agru_fkat"),
                fkat_bez = _ErmittleWert<string>(datensatz, "fkat_bez"),
                agru_ferl = _ErmittleWert<string>(datensatz, "agru_ferl"),
                ferl_bez = _ErmittleWert<string>(datensatz, "ferl_bez"),
                agru_fhpt = _ErmittleWert<string>(datensatz, "agru_fhpt"),
                fhpt_bez = _ErmittleWert<string>(datensatz, "fhpt_bez"),
                agru_funt = _ErmittleWert<string>(datensatz, "agru_funt"),
                funt_bez = _ErmittleWert<string>(datensatz, "funt_bez"),
                agru_key_saison = _ErmittleWert<short>(datensatz, "agru_key_saison"),
                sais_saison = _ErmittleWert<byte>(datensatz, "sais_saison"),
                sais_bez = _ErmittleWert<string>(datensatz, "sais_bez"),
                agru_jzkz = _ErmittleWert<byte>(datensatz, "agru_jzkz"),
                agru_branche = _ErmittleWert<string>(datensatz, "agru_branche"),
                bran_bez = _ErmittleWert<string>(datensatz, "bran_bez"),
                agru_valuta = _ErmittleWert<int>(datensatz, "agru_valuta"),
                agru_risiko = _ErmittleWert<string>(datensatz, "agru_risiko"),
                risi_bez = _ErmittleWert<string>(datensatz, "risi_bez"),
                agru_ursprungsland = _ErmittleWert<string>(datensatz, "agru_ursprungsland"),
                liso_land_bez = _ErmittleWert<string>(datensatz, "liso_land_bez"),
                aaus_matr = _ErmittleWert<string>(datensatz, "aaus_matr"),
                matr_bez = _ErmittleWert<string>(datensatz, "matr_bez"),
                aaus_form = _ErmittleWert<string>(datensatz, "aaus_form"),
                form_bez = _ErmittleWert<string>(datensatz, "form_bez"),
                aaus_absa = _ErmittleWert<string>(datensatz, "aaus_absa"),
                absa_bez = _ErmittleWert<string>(datensatz, "absa_bez"),
                agru_erlebnis = _ErmittleWert<string>(datensatz, "agru_erlebnis"),
                erle_bez = _ErmittleWert<string>(datensatz, "erle_bez"),
                aaus_sohle = _ErmittleWert<string>(datensatz, "aaus_sohle"),
                sohl_bez = _ErmittleWert<string>(datensatz, "sohl_bez"),
                aaus_futter = _ErmittleWert<string>(datensatz, "aaus_futter"),
                futt_bez = _ErmittleWert<string>(datensatz, "futt_bez"),
                aaus_lagernum = (int)_ErmittleWert<decimal>(datensatz, "aaus_lagernum"),
                aaus_lagerplatz = _ErmittleWert<string>(datensatz, "aaus_lagerplatz"),
                lage_bez = _ErmittleWert<string>(datensatz, "lage_bez"),
                attr_farb_bez = _ErmittleWert<string>(datensatz, "attr_farb_bez"),
                attr_matr_bez = _ErmittleWert<string>(datensatz, "attr_matr_bez"),
                attr_geschlecht = _ErmittleWert<int>(datensatz, "attr_geschlecht"),
                ages_bez = _ErmittleWert<string>(datensatz, "ages_bez"),
                aaus_abschlag = _ErmittleWert<decimal?>(datensatz, "aaus_abschlag"),
                attr_key_anla = _ErmittleWert<int?>(datensatz, "attr_key_anla"),
                attr_bild_id = _ErmittleWert<decimal?>(datensatz, "attr_bild_id"),
                attr_vland = _ErmittleWert<string>(datensatz, "attr_vland"),
                attr_key_brei = _ErmittleWert<int?>(datensatz, "attr_key_brei"),
                attr_key_einl = _ErmittleWert<int?>(datensatz, "attr_key_einl"),
                attr_key_hoch = _ErmittleWert<int?>(datensatz, "attr_key_hoch"),
                agru_key_lief = _ErmittleWert<int>(datensatz, "agru_key_lief"),
                agru_key_lief_bevorzugt = _ErmittleWert<int>(datensatz, "agru_key_lief_bevorzugt"),
                attr_noei_eigenschaft = _ErmittleWert<string>(datensatz, "attr_noei_eigenschaft"),
                attr_key_ofar = _ErmittleWert<int?>(datensatz, "attr_key_ofar"),
                attr_key_okat = _ErmittleWert<int?>(datensatz, "attr_key_okat"),
                attr_key_omat = _ErmittleWert<int?>(datensatz, "attr_key_omat"),
                attr_key_tief = _ErmittleWert<int?>(datensatz, "attr_key_tief"),
                attr_key_wass = _ErmittleWert<int?>(datensatz, "attr_key_wass"),
                attr_key_naen = _ErmittleWert<int?>(datensatz, "attr_key_naen"),
                attr_key_nama = _ErmittleWert<int?>(datensatz, "attr_key_nama"),
                attr_key_napl = _ErmittleWert<int?>(datensatz, "attr_key_napl"),
                attr_key_napr = _ErmittleWert<int?>(datensatz, "attr_key_napr"),
                attr_key_nave = _ErmittleWert<int?>(datensatz, "attr_key_nave"),
                attr_key_kond = _ErmittleWert<int?>(datensatz, "attr_key_kond"),
                attr_key_stkz = _ErmittleWert<int?>(datensatz, "attr_key_stkz"),
                attr_key_serv = _ErmittleWert<int?>(datensatz, "attr_key_serv"),
                attr_key_vart = _ErmittleWert<int?>(datensatz, "attr_key_vart"),
                agru_memo = _ErmittleWert<string>(datensatz, "agru_memo"),
                agru_matchcode = _ErmittleWert<int>(datensatz, "agru_matchcode"),

                #endregion

                #region Artikelpreise

                EkBrutto = _ErmittleWert<decimal>(datensatz, "EkBrutto"),
                EkNetto = _ErmittleWert<decimal>(datensatz, "EkNetto"),
                VkSoll = _ErmittleWert<decimal>(datensatz, "VkSoll"),
                VkRedu = _ErmittleWert<decimal>(datensatz, "VkRedu"),
                VkEmpf = _ErmittleWert<decimal>(datensatz, "VkEmpf"),

                #endregion

                #region Artikelmenge

                Dispo = _ErmittleWert<int>(datensatz, "Dispo"),
                Umsatz = _ErmittleWert<int>(datensatz, "Umsatz"),
                Bestand = _ErmittleWert<int>(datensatz, "Bestand"),

                #endregion

                #region Artikelvertriebsattribute

                attr_vers_vers = _ErmittleWert<string>(datensatz, "vers_vers"),
                vers_bez = _ErmittleWert<string>(datensatz, "vers_bez"),
                ofar_ofar = _ErmittleWert<string>(datensatz, "ofar_ofar"),
                ofar_bez = _ErmittleWert<string>(datensatz, "ofar_bez"),
                okat_okat = _ErmittleWert<string>(datensatz, "okat_okat"),
                okat_bez = _ErmittleWert<string>(datensatz, "okat_bez"),
                omat_omat = _ErmittleWert<string>(datensatz, "omat_omat"),
                omat_bez = _ErmittleWert<string>(datensatz, "omat_bez"),
                anla_anla = _ErmittleWert<string>(datensatz, "anla_anla"),
                anla_bez = _ErmittleWert<string>(datensatz, "anla_bez"),
                brei_brei = _ErmittleWert<string>(datensatz, "brei_brei"),
                brei_bez = _ErmittleWert<string>(datensatz, "brei_bez"),
                einl_einl = _ErmittleWert<string>(datensatz, "einl_einl"),
                einl_bez = _ErmittleWert<string>(datensatz, "einl_bez"),
                hoch_hoch = _ErmittleWert<string>(datensatz, "hoch_hoch"),
                hoch_bez = _ErmittleWert<string>(datensatz, "hoch_bez"),
                tief_tief = _ErmittleWert<string>(datensatz, "tief_tief"),
                tief_bez = _ErmittleWert<string>(datensatz, "tief_bez"),
                wass_wass = _ErmittleWert<string>(datensatz, "wass_wass"),
                wass_bez = _ErmittleWert<string>(datensatz, "wass_bez"),
                naen_naen = _ErmittleWert<string>(datensatz, "naen_naen"),
                naen_bez = _ErmittleWert<string>(datensatz, "naen_bez"),
                nama_nama = _ErmittleWert<string>(datensatz, "nama_nama"),
                nama_bez = _ErmittleWert<string>(datensatz, "nama_bez"),
                napl_napl = _ErmittleWert<string>(datensatz, "napl_napl"),
                napl_bez = _ErmittleWert<string>(datensatz, "napl_bez"),
                napr_napr = _ErmittleWert<string>(datensatz, "napr_napr"),
                napr_bez = _ErmittleWert<string>(datensatz, "napr_bez"),
                nave_nave = _ErmittleWert<string>(datensatz, "nave_nave"),
                nave_bez = _ErmittleWert<string>(datensatz, "nave_bez"),
                kond_kond = _ErmittleWert<string>(datensatz, "kond_kond"),
                kond_bez = _ErmittleWert<string>(datensatz, "kond_bez"),
                stkz_stkz = _ErmittleWert<string>(datensatz, "stkz_stkz"),
                stkz_bez = _ErmittleWert<string>(datensatz, "stkz_bez"),
                serv_serv = _ErmittleWert<string>(datensatz, "serv_serv"),
                serv_bez = _ErmittleWert<string>(datensatz, "serv_bez"),
                vart_vart = _ErmittleWert<string>(datensatz, "vart_vart"),
                vart_bez = _ErmittleWert<string>(datensatz, "vart_bez"),

                OnlineVerkauf = _ErmittleWert<int>(datensatz, "OnlineVerkauf"),
                OnlineRuecknahme = _ErmittleWert<int>(datensatz, "OnlineRuecknahme"),
                OnlineRetourenquote = _ErmittleRetourenquote(datensatz),
                UmsatzPlus = _ErmittleWert<int>(datensatz, "UmsatzPlus"),
                lief_mbw = _ErmittleWert<decimal>(datensatz, "lief_mbw")

                #endregion
            };

            #region Artikelübersicht

            // These flags are set through Wert on objects that the new MasArtikelUebersicht
            // already holds. They must be non-null after construction, or these lines throw a
            // NullReferenceException.
            artikelUebersicht.attr_oss.Wert = _ErmittleWert<bool>(datensatz, "attr_oss");
            artikelUebersicht.attr_zugabe.Wert = _ErmittleWert<bool>(datensatz, "attr_zugabe");
            artikelUebersicht.aaus_onlineartikel.Wert = _ErmittleWert<bool>(datensatz, "aaus_onlineartikel");
            artikelUebersicht.agru_schaufensterartikel.Wert = _ErmittleWert<bool>(datensatz, "agru_schaufensterartikel");
            artikelUebersicht.attr_export_schuhe24.Wert = _ErmittleWert<bool>(datensatz, "attr_export_schuhe24");
            artikelUebersicht.attr_export_shopfair24.Wert = _ErmittleWert<bool>(datensatz, "attr_export_shopfair24");
            artikelUebersicht.attr_wasserdicht.Wert = _ErmittleWert<bool>(datensatz, "attr_wasserdicht");
            artikelUebersicht.attr_wechselfussbett.Wert = _ErmittleWert<bool>(datensatz, "attr_wechselfussbett");
            artikelUebersicht.attr_ohne_bestand.Wert = _ErmittleWert<bool>(datensatz, "attr_ohne_bestand");
            artikelUebersicht.attr_festpreis.Wert = _ErmittleWert<bool>(datensatz, "attr_festpreis");
            artikelUebersicht.attr_kein_etikett.Wert = _ErmittleWert<bool>(datensatz, "attr_kein_etikett");
            artikelUebersicht.attr_sortiert.Wert = _ErmittleWert<bool>(datensatz, "attr_sortiert");
            artikelUebersicht.attr_werbeartikel.Wert = _ErmittleWert<bool>(datensatz, "attr_werbeartikel");
            artikelUebersicht.attr_grosshandel.Wert = _ErmittleWert<bool>(datensatz, "attr_grosshandel");
            artikelUebersicht.attr_vertriebsstatus = _ErmittleWert<string>(datensatz, "attr_vertriebsstatus");
            artikelUebersicht.attr_werbemittel = _ErmittleWert<string>(datensatz, "attr_werbemittel");
            artikelUebersicht.attr_lieferzeit = _ErmittleWert<short>(datensatz, "attr_lieferzeit");
            artikelUebersicht.attr_bestand_demo = _ErmittleWert<short>(datensatz, "attr_bestand_demo");
            artikelUebersicht.naen_naen = _ErmittleWert<string>(datensatz, "naen_naen");
            artikelUebersicht.naen_bez = _ErmittleWert<string>(datensatz, "naen_bez");
            artikelUebersicht.nama_nama = _ErmittleWert<string>(datensatz, "nama_nama");
            artikelUebersicht.nama_bez = _ErmittleWert<string>(datensatz, "nama_bez");
            artikelUebersicht.napl_napl = _ErmittleWert<string>(datensatz, "napl_napl");
            artikelUebersicht.napl_bez = _ErmittleWert<string>(datensatz, "napl_bez");
            artikelUebersicht.napr_napr = _ErmittleWert<string>(datensatz, "napr_napr");
            artikelUebersicht.napr_bez = _ErmittleWert<string>(datensatz, "napr_bez");
            artikelUebersicht.nave_nave = _ErmittleWert<string>(datensatz, "nave_nave");
            artikelUebersicht.nave_bez = _ErmittleWert<string>(datensatz, "nave_bez");
            artikelUebersicht.kond_kond = _ErmittleWert<string>(datensatz, "kond_kond");
            artikelUebersicht.kond_bez = _ErmittleWert<string>(datensatz, "kond_bez");
            artikelUebersicht.stkz_stkz = _ErmittleWert<string>(datensatz, "stkz_stkz");
            artikelUebersicht.stkz_bez = _ErmittleWert<string>(datensatz, "stkz_bez");
            artikelUebersicht.serv_serv = _ErmittleWert<string>(datensatz, "serv_serv");
            artikelUebersicht.serv_bez = _ErmittleWert<string>(datensatz, "serv_bez");
            artikelUebersicht.vart_vart = _ErmittleWert<string>(datensatz, "vart_vart");
            artikelUebersicht.vart_bez = _ErmittleWert<string>(datensatz, "vart_bez");
            artikelUebersicht.attr_vedes_lieferantenanr = _ErmittleWert<string>(datensatz, "attr_vedes_lieferantenanr");
            artikelUebersicht.attr_ek_abwicklung = _ErmittleWert<string>(datensatz, "attr_ek_abwicklung");
            artikelUebersicht.attr_masse = _ErmittleWert<string>(datensatz, "attr_masse");
            artikelUebersicht.attr_kassen_service.Wert = _ErmittleWert<bool>(datensatz, "attr_kassen_service");

            #endregion

            // Display texts are not set here; _AktualisiereDatenobjektAus builds them from the
            // values read above.
            return artikelUebersicht;
        }

        /// <summary>
        /// Reads both counts from the record rather than from the object, because inside the object
        /// initializer the OnlineVerkauf and OnlineRuecknahme properties of the object being built
        /// cannot be referenced.
        /// </summary>
        private decimal _ErmittleRetourenquote(IDataRecord datensatz)
        {
            var onlineVerkauf = _ErmittleWert<int>(datensatz, "OnlineVerkauf");
            var onlineRuecknahme = _ErmittleWert<int>(datensatz, "OnlineRuecknahme");

            // Zero counts are passed on unchanged, and the calculator decides the ratio for them.
            // Rows where the online block did not run supply whatever the record holds for these
            // two columns.
            return _KennzahlenBerechner.BerechneRetourenquote(onlineVerkauf, onlineRuecknahme);
        }

        /// <summary>
        /// Aktualisiert das Datenobjektes anhand von weiteren Daten.
        /// </summary>
        /// <param name="datensatz">Der zusätzliche Datensatz</param>
        /// <param name="element">Das zu aktualisierende Datenobjekt</param>
        /// <returns>Das zu aktualisierende Datenobjekt</returns>
        protected override MasArtikelUebersicht _AktualisiereDatenobjektAus(IDataRecord datensatz, MasArtikelUebersicht element)
        {
            // The datensatz argument is not read. Every text is derived from values
            // ErzeugeDatenObjektAus has already set, so this must run after that method for the
            // same element.
            element.FkatSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_fkat, element.fkat_bez);
            element.FerlSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_ferl, element.ferl_bez);
            element.FhptSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_fhpt, element.fhpt_bez);
            element.FuntSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_funt, element.funt_bez);
            element.TrmkSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_trademark, element.trmk_bez);
            element.RisiSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_risiko, element.risi_bez);
            element.BranSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_branche, element.bran_bez);
            element.ErleSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_erlebnis, element.erle_bez);
            element.WgruSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_warengrp, element.wgru_bez);
            element.AbsaSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_absa, element.absa_bez);
            element.FarbSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_farbe, element.farb_bez);
            element.FormSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_form, element.form_bez);
            element.FuttSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_futter, element.futt_bez);
            element.LageSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_lagerplatz, element.lage_bez);
            element.MatrSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_matr, element.matr_bez);
            element.SohlSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_sohle, element.sohl_bez);
            element.WeitSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.aaus_weite, element.weit_bez);
            element.AgesSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.attr_geschlecht?.ToString(), element.ages_bez);

            // Supplier, preferred supplier and season keys are numeric and are turned into text
            // with ToString. A key of 0 with the description Muster therefore gives "0 Muster",
            // not an empty key.
            element.LiefSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.lief_lief.ToString(), element.lief_kurz);
            element.LiefBevorzugtSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.lief_lief_bevorzugt.ToString(), element.lief_kurz_bevorzugt);
            element.SaisSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.sais_saison.ToString(), element.sais_bez);

            element.AnlaSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.anla_anla, element.anla_bez);
            element.BreiSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.brei_brei, element.brei_bez);
            element.EinlSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.einl_einl, element.einl_bez);
            element.HochSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.hoch_hoch, element.hoch_bez);
            element.OfarSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.ofar_ofar, element.ofar_bez);
            element.OkatSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.okat_okat, element.okat_bez);
            element.OmatSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.omat_omat, element.omat_bez);
            element.TiefSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.tief_tief, element.tief_bez);
            element.WassSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.wass_wass, element.wass_bez);
            element.VersSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.attr_vers_vers, element.vers_bez);

            element.NaenSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.naen_naen, element.naen_bez);
            element.NamaSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.nama_nama, element.nama_bez);
            element.NaplSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.napl_napl, element.napl_bez);
            element.NaprSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.napr_napr, element.napr_bez);
            element.NaveSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.nave_nave, element.nave_bez);
            element.KondSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.kond_kond, element.kond_bez);
            element.StkzSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.stkz_stkz, element.stkz_bez);
            element.ServSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.serv_serv, element.serv_bez);
            element.VartSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.vart_vart, element.vart_bez);
            element.LandIsoSucheAnzeigeText = _ErstelleAnzeigeTextFuer(element.agru_ursprungsland, element.liso_land_bez);

            // The same element instance is returned, changed in place.
            return element;
        }


        /// <summary>
        /// Joins key and description with one space, or returns null when the description is null,
        /// empty or whitespace, even if a key exists. For example, ("12", "Blau") gives "12 Blau"
        /// and ("12", " ") gives null. (null, "Blau") gives " Blau", because a null key
        /// interpolates as an empty string.
        /// </summary>
        private string _ErstelleAnzeigeTextFuer(string schluessel, string bezeichnung)
        {
            if (!string.IsNullOrWhiteSpace(bezeichnung))
            {
                return $"{schluessel} {bezeichnung}";
            }

            return null;
        }

        /// <summary>
        /// Definiert Sql-String für alle anderen Statements, die nicht in Datenmapper-Klasse statisch definiert sind/werden.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Select All
            _SqlSelectAlle = @"
SELECT DISTINCT TOP {0} 
  <<PlatzhalterFeldListe>>
  INTO #temp
  FROM dbo.agru
  <<PlatzhalterJoin>>
  WHERE agru_mandant = @Mandant 
<<PlatzhalterWhere>>

CREATE INDEX tempidx ON #temp
(
	agru_key_agru, aaus_key_aaus
)

<<PlatzhalterMenge>>
<<PlatzhalterPreis>>
<<PlatzhalterOnlineRetoure>>
<<PlatzhalterUmsatzPlus>>

SELECT * FROM #temp
DROP TABLE #temp
";
        }

        #endregion
    }
}
