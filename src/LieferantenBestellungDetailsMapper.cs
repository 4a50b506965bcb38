/*
 * Loads grouped supplier order detail rows for a set of order numbers and maps each row to a
 * LieferantenBestellungDetails. LadeBestellungDetailsFuerFilter sends one SQL batch: it fills a
 * temp table with size rows, groups them per order position and branch with aggregated sizes and
 * customer dispositions, then drops the table. The parameter list is built with the same filter
 * predicates as the statement. The SQL fragments live in fields set by
 * _DefiniereZusaetzlicheSqlStatements and are read by lambdas when the batch is built.
 * ErzeugeDatenObjektAus parses the '@@'/'::' encoded Sortiment and KundenDispos columns into
 * display text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Datenzugriff;
using ElvoNex.Backend.Basis;
using ElvoNex.Tools;
using GlobaleDefinitionen;
using System.Collections.ObjectModel;

using GlobaleDefinitionen.Artikelverwaltung;


namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Save and delete parameters are empty and the key check does nothing. A subclass can swap the
    /// customer-name expressions and the address table through the virtual overload of
    /// _DefiniereZusaetzlicheSqlStatements.
    /// </summary>
    public class LieferantenBestellungDetailsMapper : DatenMapper<LieferantenBestellungDetails>, ILieferantenBestellungDetailsMapper
    {                    
        /// <summary>
        /// These are defaults for the plain address columns. Each name part is wrapped in ISNULL
        /// because, in SQL Server, concatenating NULL with '+' yields NULL and would blank the
        /// whole customer entry.
        /// </summary>
        private const string _PlatzhalterTabelleAdre = "adre";
        private const string _PlatzhalterAdreName1 = "ISNULL(adre_name1, '')";
        private const string _PlatzhalterAdreName2 = "ISNULL(adre_name2, '')";
        private const string _PlatzhalterFirma = "ISNULL(adre_firma, '')";
        private const string _PlatzhalterFirma2 = "ISNULL(adre_firma2, '')";

        /// <summary>
        /// Used once per mapped row to compute Rabatt from the gross, net and cost purchase sums.
        /// </summary>
        private readonly IRabattErmittler _RabattErmittler;

        /// <summary>
        /// This is a lambda, so the criteria fields are read when the batch is built, not when it
        /// is defined. A criterion changed after setup still reaches the SQL.
        /// </summary>
        private Func<string> _SelectIntoTempBestelldetails;
        private string _DropTempBestelldetails;
        /// <summary>
        /// Sortiment and _Kundenbestellung are plain strings fixed at setup. They become the first
        /// two columns of the grouped select.
        /// </summary>
        private string _Sortiment;
        private string _BestellnummerKriterium;
        private string _LieferantenArtikelnummerKriterium;
        private string _ArtikelnummerKriterium;
        private string _ArtikelModellKriterium;
        /// <summary>
        /// This is also a lambda, so _Sortiment and _Kundenbestellung are read at the moment the
        /// batch is assembled.
        /// </summary>
        private Func<string> _SelektiereGruppierteBestellungdetails;
        private string _Kundenbestellung;

        /// <summary>
        /// Returns an empty collection without touching the database when no order numbers are
        /// given. A null list throws from Any(). When alleAuftragpositionenAnzeigen is true, all
        /// three article filters are ignored.
        /// </summary>
        public ObservableCollection<LieferantenBestellungDetails> LadeBestellungDetailsFuerFilter(ServerParameter serverParameter, List<int> bestellNummern,
            bool alleAuftragpositionenAnzeigen, string lieferantenArtikelNummer, string eigeneArtikelNummer, string artikelModell)
        {
            if (!bestellNummern.Any())
            {
                return new ObservableCollection<LieferantenBestellungDetails>();
            }

            // The statement and the parameters come from the same arguments and predicates, so
            // they must stay in step. A LIKE clause left in the SQL without its parameter would
            // fail at execution.
            string statementFuerAbfrage = _ErstelleSelectStatementFuerDetails(bestellNummern, alleAuftragpositionenAnzeigen, lieferantenArtikelNummer, eigeneArtikelNummer, artikelModell);
            IDataParameter[] parameter = _ErstelleParameterFuerDetails(serverParameter, alleAuftragpositionenAnzeigen, lieferantenArtikelNummer, eigeneArtikelNummer, artikelModell);

            return _FuehreSqlStatementAus(serverParameter, parameter, statementFuerAbfrage);
        }

        private string _ErstelleSelectStatementFuerDetails(
            IEnumerable<int> bestellNummern, bool alleAuftragpositionenAnzeigen, string lieferantenArtikelNummer,
            string eigeneArtikelNummer, string artikelModell)
        {
            // The order numbers are ints joined straight into the IN list. For example, [12, 15]
            // gives ' AND bkop_bestnr IN (12,15)'. This field is set before the lambdas run, so
            // the temp-table select picks it up.
            _BestellnummerKriterium = " AND bkop_bestnr IN (" + string.Join(",", bestellNummern) + ")";

            // The filter fields get their LIKE clauses from the statement setup and are blanked
            // here when unused.
            _Initialisiere();
            // For example, with alleAuftragpositionenAnzeigen false and lieferantenArtikelNummer
            // 'A%', the clause stays. A blank value or the flag set to true blanks it.
            if (!_LieferantenArtikelnummerBeruecksichtigen(alleAuftragpositionenAnzeigen, lieferantenArtikelNummer))
            {
                _LieferantenArtikelnummerKriterium = string.Empty;
            }

            if (!_EigeneArtikelnummerBeruecksichtigen(alleAuftragpositionenAnzeigen, eigeneArtikelNummer))
            {
                _ArtikelnummerKriterium = string.Empty; ;
            }

            if (!_ArtikelmodellBeruecksichtigen(alleAuftragpositionenAnzeigen, artikelModell))
            {
                _ArtikelModellKriterium = string.Empty;
            }

            // The order matters: the temp table must be filled before the grouped select reads it
            // and dropped only afterwards. ARITHABORT is switched on only around the grouped
            // select.
            string statementFuerAbfrage = string.Format("{0}; SET ARITHABORT ON;\r\n {1}; SET ARITHABORT OFF;\r\n {2};",
                _SelectIntoTempBestelldetails(),
                _SelektiereGruppierteBestellungdetails(),
                _DropTempBestelldetails);
            return statementFuerAbfrage;
        }

        private IDataParameter[] _ErstelleParameterFuerDetails( 
            ServerParameter parameter, bool alleAuftragpositionenAnzeigen, string lieferantenArtikelNummer,
            string eigeneArtikelNummer, string artikelModell)
        {
            // @Mandant is always sent, because both the temp-table WHERE clause and the sais join
            // use it.
            var parameterList = new List<IDataParameter>
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant)
            };

            // Uses the same predicate as the statement builder, so this parameter exists exactly
            // when its LIKE clause does.
            if (_LieferantenArtikelnummerBeruecksichtigen(alleAuftragpositionenAnzeigen, lieferantenArtikelNummer))
            {
                // The value is bound unchanged, so any LIKE wildcards must already be in the
                // argument. Without them the match is exact.
                parameterList.Add(Abfragen.ErzeugeParameter("@LieferantenArtikelnummer", lieferantenArtikelNummer));
            }

            if (_EigeneArtikelnummerBeruecksichtigen(alleAuftragpositionenAnzeigen, eigeneArtikelNummer))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Artikelnummer", eigeneArtikelNummer));
            }

            if (_ArtikelmodellBeruecksichtigen(alleAuftragpositionenAnzeigen, artikelModell))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Artikelmodell", artikelModell));
            }

            return parameterList.ToArray();
        }

        /// <summary>
        /// A filter applies only when not all positions are requested and the text is not blank.
        /// The two sibling predicates follow the same rule.
        /// </summary>
        private bool _LieferantenArtikelnummerBeruecksichtigen(
            bool alleAuftragpositionenAnzeigen, string lieferantenArtikelNummer)
        {
            return !alleAuftragpositionenAnzeigen && !string.IsNullOrWhiteSpace(lieferantenArtikelNummer);
        }

        private bool _EigeneArtikelnummerBeruecksichtigen(bool alleAuftragpositionenAnzeigen, string eigeneArtikelNummer)
        {
            return !alleAuftragpositionenAnzeigen && !string.IsNullOrWhiteSpace(eigeneArtikelNummer);
        }

        private bool _ArtikelmodellBeruecksichtigen(bool alleAuftragpositionenAnzeigen, string artikelModell)
        {
            return !alleAuftragpositionenAnzeigen && !string.IsNullOrWhiteSpace(artikelModell);
        }

        /// <summary>
        /// Uses a new RabattErmittler. The other constructor lets a different discount calculator
        /// be injected.
        /// </summary>
        public LieferantenBestellungDetailsMapper()
           : this(new RabattErmittler())
        {

        }

        public LieferantenBestellungDetailsMapper(IRabattErmittler rabattErmittler)
        {
            _RabattErmittler = rabattErmittler;
        }
        
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _DefiniereZusaetzlicheSqlStatements(_PlatzhalterAdreName1, _PlatzhalterAdreName2,
                _PlatzhalterFirma, _PlatzhalterFirma2, _PlatzhalterTabelleAdre);
        }

        /// <summary>
        /// Runs the base setup first, then fills every SQL fragment. The five arguments end up in
        /// _Kundenbestellung through the string.Format slots {0} to {4}: the two name expressions,
        /// the two company expressions and the address table.
        /// </summary>
        protected virtual void _DefiniereZusaetzlicheSqlStatements(string platzhalterAdreName1, string platzhalterAdreName2,
                                                                   string platzhalterFirma, string platzhalterFirma2,
                                                                    string platzhalterTabelleAdre)
        {
            base._DefiniereZusaetzlicheSqlStatements();

            // Reset to their LIKE form on every setup. CONVERT turns each column into text before
            // the pattern match.
            _LieferantenArtikelnummerKriterium = " AND CONVERT(VARCHAR, aaus_lianr) LIKE @LieferantenArtikelnummer\r\n";
            _ArtikelnummerKriterium = " AND CONVERT(VARCHAR, agru_anr) LIKE @Artikelnummer\r\n";
            _ArtikelModellKriterium = " AND CONVERT(VARCHAR(30), agru_libez) LIKE @Artikelmodell\r\n";

            // Produces one row per size with an ordered quantity above zero. The inner joins to
            // bkop, bpar, fili, agru, aaus, grps and lief drop any row without a match there. The
            // attr, sais, trmk, weit, nose and ambm joins are LEFT JOINs, so their columns may be
            // NULL. gesendet is the latest non-null edex send time for the order, or NULL if there
            // is none.
            _SelectIntoTempBestelldetails = () =>
                   " SELECT agru_matchcode, aaus_bild_name, bkop_bestnr, bkop_auftragsnr, bkop_Auftrag_Lief, bkop_bestellt, bkop_gedruckt, bkop_statusWE, bkop_beig, bkop_editdat, CONVERT(CHAR(100), bkop_memo) bkop_memo, bkop_art_edi, aaus_lianr,\r\n" +
                   " bpar_liefzeit, ISNULL(bpar_valuta, 0) bpar_valuta, bpar_statusWe, bpar_fs_eannr, bpar_fs_name, bpar_fs_nr, bpar_fs_anzahl,\r\n" +
                   " bpag_mandant, bpag_key_agru, bpag_key_aaus, bpag_ek, bpag_ek_brutto, bpag_ek_kosten, bpag_vk_soll_brutto, bpag_lfd_nr, bpag_menge, bpag_eing_menge, attr_vedes_lieferantenanr,\r\n" +
                   " lief_lief, lief_kurz, lief_edem_empf, lief_edi_abrufart, lief_key_mkto_versand, ISNULL(lief_ek_abwicklung, '') lief_ek_abwicklung, bpag_key_fili, fili_fili, fili_kurz,\r\n" +
                   " agru_anr, agru_libez, grps_groesse,\r\n" +
                   " (RTRIM(trmk_Trademark) +' '+ trmk_Bez) Handelsmarke, (RTRIM(weit_weite) +' '+ weit_bez) Weite,\r\n" +
                   " nose_mindestauftragswert, nose_maximalauftragswert, ambm_mindest_menge,\r\n" +
                   " sais_saison, sais_bez,\r\n" +
                   " (SELECT MAX(edex_gesendet) as gesendet\r\n" +
                   "     FROM dbo.edex\r\n" +
                   "     WHERE edex_mandant = bpag_mandant\r\n" +
                   "     AND edex_bestnr  = bpag_bestnr\r\n" +
                   "     AND edex_gesendet IS NOT NULL) AS gesendet\r\n" +
                   " INTO #temp_bestelldetails\r\n" +
                   " FROM dbo.bpag\r\n" +
                   "      JOIN dbo.bkop ON bkop_mandant  = bpag_mandant AND bkop_bestnr   = bpag_bestnr\r\n" +
                   "      JOIN dbo.bpar ON bpar_mandant  = bpag_mandant AND bpar_bestnr   = bpag_bestnr   AND bpar_lfd_nr   = bpag_lfd_nr    AND bpar_key_agru = bpag_key_agru AND bpar_key_aaus = bpag_key_aaus\r\n" +
                   "      JOIN dbo.fili ON fili_mandant  = bpag_mandant AND fili_key_fili = bpag_key_fili\r\n" +
                   "      JOIN dbo.agru ON agru_mandant  = bpag_mandant AND agru_key_agru = bpar_key_agru\r\n" +
                   "      JOIN dbo.aaus ON aaus_mandant  = bpag_mandant AND aaus_key_agru = bpar_key_agru AND aaus_key_aaus = bpar_key_aaus\r\n" +
                   " LEFT JOIN dbo.attr ON attr_mandant  = bpag_mandant AND attr_key_agru = bpar_key_agru AND attr_key_aaus = bpar_key_aaus\r\n" +
                   "      JOIN dbo.grps ON grps_mandant  = bpag_mandant AND grps_gg       = agru_gg       AND grps_pos_ref  = bpag_pos_ref\r\n" +
                   "      JOIN dbo.lief  ON lief_mandant  = agru_mandant AND lief_key_lief = bkop_key_lief\r\n" +
                   " LEFT JOIN dbo.sais ON sais_mandant = @Mandant AND sais_key_saison  = bkop_key_saison\r\n" +
                   " LEFT JOIN dbo.trmk ON trmk_Mandant = bpag_mandant AND trmk_Trademark = agru_Trademark\r\n" +
                   " LEFT JOIN dbo.weit ON weit_mandant = bpag_mandant AND weit_weite = aaus_weite\r\n" +
                   " LEFT JOIN dbo.nose ON nose_mandant = bpag_mandant AND nose_key_lief = bkop_key_lief\r\n" +
                   " LEFT JOIN dbo.ambm ON ambm_mandant = bpag_mandant AND ambm_key_lief = bkop_key_lief AND ambm_key_agru = bpar_key_agru AND ambm_key_aaus = bpar_key_aaus\r\n" +
                   " WHERE bpag_mandant  = @Mandant"
                   + _BestellnummerKriterium + _LieferantenArtikelnummerKriterium + _ArtikelnummerKriterium + _ArtikelModellKriterium +
                   " AND bpag_menge > 0\r\n" +
                   " ORDER BY bkop_auftragsnr, bpar_lfd_nr, bpag_key_agru, bpag_pos_ref;\r\n" ;


            // Concatenates '@@size::quantity' for every temp row with the same order, position
            // number and branch, and STUFF removes the leading '@@'. For example, sizes 38 and 40
            // with quantities 2 and 3 give '38::2@@40::3'. FOR XML PATH('') with .value() is the
            // usual SQL Server string aggregation.
            _Sortiment =
                " STUFF((SELECT '@@' + LTRIM(RTRIM(CONVERT(NVARCHAR, grps_groesse))) + '::' + CONVERT(NVARCHAR,bpag_menge) FROM #temp_bestelldetails\r\n" +
                " WHERE (bkop_bestnr = Details.bkop_bestnr AND bpag_lfd_nr = Details.bpag_lfd_nr AND fili_fili = Details.fili_fili) FOR XML PATH(''),Type, Root).value('root[1]','NVARCHAR(MAX)') ,1,2,'') Sortiment,\r\n";

            // Builds one '@@customer::name;;document' entry per distinct diku row that matches the
            // grouped row's mandant, order, article keys, position and branch, and STUFF drops the
            // first '@@'. When adre_kategorie is 0 or NULL, the name is the two name parts trimmed
            // and space-joined; otherwise it is the two company parts. A missing document number
            // becomes empty.
            _Kundenbestellung =
                    string.Format(" STUFF((SELECT DISTINCT (SELECT '@@' +  CONVERT(VARCHAR(10),kund_kund) + '::' + \r\n" +
                    " CASE WHEN ISNULL(adre_kategorie, 0) = 0 \r\n" +
                    " THEN LTRIM(RTRIM(LTRIM(RTRIM({0})) + ' ' + LTRIM(RTRIM({1}))))\r\n" +
                    " ELSE LTRIM(RTRIM(LTRIM(RTRIM({2})) + ' ' + LTRIM(RTRIM({3}))))\r\n" +
                    " END + ';;' + ISNULL(blgk_belegnummer, '') AS [text()]\r\n" +
                    " FROM dbo.diku d2\r\n" +
                    " JOIN dbo.kund ON kund_key_kund = d2.diku_key_kund\r\n" +
                    " JOIN dbo.{4} ON adre_key_adre = kund_key_kund AND adre_ansart = diku_ansart AND adre_typ = 2\r\n" +
                    " LEFT JOIN dbo.bldi b1 ON b1.bldi_key_diku = d2.diku_key_diku\r\n" +
                    " LEFT JOIN dbo.blgk ON blgk_key_blgk = b1.bldi_key_blgk\r\n" +
                    " WHERE d2.diku_mandant  = Details.bpag_mandant\r\n" +
                    "   AND d2.diku_bestnr   = Details.bkop_bestnr\r\n" +
                    "   AND d2.diku_key_agru = Details.bpag_key_agru\r\n" +
                    "   AND d2.diku_key_aaus = Details.bpag_key_aaus\r\n" +
                    "   AND d2.diku_lfdnr    = Details.bpag_lfd_nr\r\n" +
                    "   AND d2.diku_key_fili = Details.bpag_key_fili\r\n" +
                    " ORDER BY d2.diku_key_diku\r\n" +
                    " FOR XML PATH(''),Type, Root).value('root[1]','NVARCHAR(MAX)')), 1, 2, '') AS KundenDispos,\r\n",
                                  platzhalterAdreName1,
                                  platzhalterAdreName2,
                                  platzhalterFirma,
                                  platzhalterFirma2,
                                  platzhalterTabelleAdre);


            // Each output row is one order position per branch, with its sizes summed. For
            // example, quantities 2 and 3 at bpag_ek 10 give Menge 5 and EK_Netto 50. MengeOffen
            // counts a NULL received quantity as 0. AnFiliale1 and AnFiliale2 are the lowest and
            // highest branch in the group.
            _SelektiereGruppierteBestellungdetails = () =>
                string.Format(
                   " SELECT {0} {1} agru_matchcode, aaus_bild_name, bkop_bestnr, bkop_auftragsnr, bkop_Auftrag_Lief, bkop_bestellt, bkop_gedruckt, bkop_editdat, bkop_beig, bkop_memo, bkop_art_edi,\r\n" +
                   " bpag_lfd_nr, bpar_statusWe, bpar_fs_eannr, bpar_fs_name, bpar_fs_nr, bpar_fs_anzahl, gesendet, sais_bez,\r\n" +
                   " bpag_key_fili, fili_fili, fili_kurz, lief_kurz, lief_edem_empf, bpar_liefzeit, bpar_valuta, agru_anr, agru_libez, aaus_lianr, attr_vedes_lieferantenanr, sais_bez,\r\n" +
                   " bpag_key_agru, bpag_key_aaus, lief_edem_empf, lief_edi_abrufart, lief_key_mkto_versand, bkop_gedruckt, bpag_mandant, gesendet,\r\n" +
                   " Handelsmarke, Weite, nose_mindestauftragswert, nose_maximalauftragswert, lief_ek_abwicklung, ambm_mindest_menge,\r\n" +
                   " SUM(bpag_menge) Menge, SUM(bpag_eing_menge) Eingangsmenge,\r\n" +
                   " SUM(bpag_menge * bpag_ek) EK_Netto,\r\n" +
                   " SUM(bpag_menge * bpag_ek_brutto) Ek_brutto,\r\n" +
                   " SUM(bpag_ek_kosten) EK_Kosten,\r\n" +
                   " SUM(bpag_menge - ISNULL(bpag_eing_menge, 0)) MengeOffen,\r\n" +
                   " SUM(bpag_menge * bpag_vk_soll_brutto) VK_Wert,\r\n" +
                   " Liefertermin1 = bpar_liefzeit,\r\n" +
                   " AnFiliale1 = MIN(fili_fili), AnFiliale2 = MAX(fili_fili)\r\n" +
                   " FROM #temp_bestelldetails Details\r\n" +
                   " GROUP BY bkop_bestnr, bkop_auftragsnr, bkop_Auftrag_Lief, bkop_bestellt, bkop_gedruckt, bkop_editdat, agru_matchcode, aaus_bild_name, bpag_lfd_nr, bpar_statusWe,\r\n" +
                   " bpag_key_fili, fili_fili, fili_kurz, lief_kurz,\r\n" +
                   " bpar_liefzeit, bpar_valuta, agru_anr, agru_libez, aaus_lianr, attr_vedes_lieferantenanr, bpag_key_agru, bpag_key_aaus, bkop_memo, bkop_art_edi, lief_edem_empf, lief_edi_abrufart,\r\n" +
                   " lief_key_mkto_versand, bkop_gedruckt, bpag_mandant, gesendet, Handelsmarke, Weite, nose_mindestauftragswert, nose_maximalauftragswert, lief_ek_abwicklung,\r\n" +
                   " sais_bez, bkop_beig, ambm_mindest_menge, bpar_fs_eannr, bpar_fs_name, bpar_fs_nr, bpar_fs_anzahl\r\n", _Sortiment, _Kundenbestellung);

            // A #temp table lives for the session, so dropping it lets a later batch on the same
            // connection create it again with SELECT INTO.
            _DropTempBestelldetails =
                " DROP TABLE #temp_bestelldetails";
        }
        
        /// <summary>
        /// No key fields are checked for these rows.
        /// </summary>
        protected override void _PruefeSchluesselFelder(LieferantenBestellungDetails element)
        {
            
        }        

        /// <summary>
        /// Values are read by column name from the grouped row, and bkop_statusWE is filled from
        /// bpar_statusWe. Rabatt is computed from the same Ek_brutto, EK_Netto and EK_Kosten values
        /// that are stored on the object. Kunde and AnzeigeTextFuerKundenbestellung are both parsed
        /// from KundenDispos.
        /// </summary>
        public override LieferantenBestellungDetails ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new LieferantenBestellungDetails
            {
                bkop_bestnr = _ErmittleWert<int>(datensatz, "bkop_bestnr"),
                bkop_Auftragsnr = _ErmittleWert<string>(datensatz, "bkop_auftragsnr"),
                bkop_bestellt = _ErmittleWert<DateTime>(datensatz, "bkop_bestellt"),
                bkop_gedruckt = _ErmittleWert<DateTime?>(datensatz, "bkop_gedruckt"),
                bkop_statusWE = _ErmittleWert<byte>(datensatz, "bpar_statusWe"),
                bkop_auftrag_lief = _ErmittleWert<string>(datensatz, "bkop_Auftrag_Lief"),
                bkop_beig = _ErmittleWert<string>(datensatz, "bkop_beig"),
                bkop_art_edi = _ErmittleWert<byte?>(datensatz, "bkop_art_edi"),
                sais_bez = _ErmittleWert<string>(datensatz, "sais_bez"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                bkop_memo = _ErmittleWert<string>(datensatz, "bkop_memo"),
                EK_Kosten = _ErmittleWert<decimal>(datensatz, "EK_Kosten"),
                AnzahlArtikel = _ErmittleWert<int>(datensatz, "AnzahlArtikel"),
                lief_edem_empf = _ErmittleWert<decimal?>(datensatz, "lief_edem_empf"),
                lief_edi_abrufart = _ErmittleWert<bool>(datensatz, "lief_edi_abrufart"),
                lief_key_mkto_versand = _ErmittleWert<int?>(datensatz, "lief_key_mkto_versand"),
                gesendet = _ErmittleWert<DateTime?>(datensatz, "gesendet"),
                Liefertermin1 = _ErmittleWert<DateTime>(datensatz, "Liefertermin1"),
                bkop_editdat = _ErmittleWert<DateTime>(datensatz, "bkop_editdat"),
                nose_mindestauftragswert = _ErmittleWert<decimal>(datensatz, "nose_mindestauftragswert"),
                nose_maximalauftragswert = _ErmittleWert<decimal>(datensatz, "nose_maximalauftragswert"),
                lief_ek_abwicklung = _ErmittleWert<string>(datensatz, "lief_ek_abwicklung"),

                aaus_bild_name = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                agru_matchcode = _ErmittleWert<int>(datensatz, "agru_matchcode"),
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                attr_vedes_lieferantenanr = _ErmittleWert<string>(datensatz, "attr_vedes_lieferantenanr"),
                bpar_liefzeit = _ErmittleWert<DateTime>(datensatz, "bpar_liefzeit"),
                Menge = _ErmittleWert<decimal>(datensatz, "Menge"),
                Sortiment = _ErmittleSortiment(_ErmittleWert<string>(datensatz, "Sortiment")),
                bpag_key_fili = _ErmittleWert<int>(datensatz, "bpag_key_fili"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                Ek_brutto = _ErmittleWert<decimal>(datensatz, "Ek_brutto"),
                EK_Netto = _ErmittleWert<decimal>(datensatz, "EK_Netto"),
                VK_Wert = _ErmittleWert<decimal>(datensatz, "VK_Wert"),
                
                ambm_mindest_menge = _ErmittleWert<int>(datensatz, "ambm_mindest_menge"),

                Rabatt = _RabattErmittler.BerechneRabatt(_ErmittleWert<decimal>(datensatz, "Ek_brutto"),
                                                         _ErmittleWert<decimal>(datensatz, "EK_Netto"),
                                                         _ErmittleWert<decimal>(datensatz, "EK_Kosten")),
                MengeOffen = _ErmittleWert<decimal>(datensatz, "MengeOffen"),
                bpar_valuta = _ErmittleWert<int?>(datensatz, "bpar_valuta"),
                bpar_fs_anzahl = _ErmittleWert<int?>(datensatz, "bpar_fs_anzahl"),
                bpar_fs_eannr = _ErmittleWert<string>(datensatz, "bpar_fs_eannr"),
                bpar_fs_name = _ErmittleWert<string>(datensatz, "bpar_fs_name"),
                bpar_fs_nr = _ErmittleWert<byte?>(datensatz, "bpar_fs_nr"),
                bpag_mandant = _ErmittleWert<byte>(datensatz, "bpag_mandant"),
                bpag_key_agru = _ErmittleWert<int>(datensatz, "bpag_key_agru"),
                bpag_key_aaus = _ErmittleWert<byte>(datensatz, "bpag_key_aaus"),
                bpag_lfd_nr = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),
                Weite = _ErmittleWert<string>(datensatz, "Weite"),
                Handelsmarke = _ErmittleWert<string>(datensatz, "Handelsmarke"),
                Kunde = _ErmittleKundenBestellung(_ErmittleWert<string>(datensatz, "KundenDispos")),
                AnzeigeTextFuerKundenbestellung = _ErmittleAnzeigeTextFuerKundenbestellung(_ErmittleWert<string>(datensatz, "KundenDispos"))
            };
        }

        /// <summary>
        /// Changes the passed element in place and returns that same instance.
        /// </summary>
        protected override LieferantenBestellungDetails _AktualisiereDatenobjektAus(IDataRecord datensatz, LieferantenBestellungDetails element)
        {
            element.agru_key_agru = element.bpag_key_agru;
            element.AnFiliale = element.fili_kurz;
            return element;
        }

        private string _ErmittleSortiment(string sortiment)
        {
            if (string.IsNullOrWhiteSpace(sortiment))
            {
                return string.Empty;
            }

            string welleGroesse = string.Empty;
            string welleMenge = string.Empty;

            const int end = 7;

            // RemoveEmptyEntries skips empty segments, such as those from consecutive '@@'.
            string[] arrayAusSystem = sortiment.Split(new[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string teile in arrayAusSystem)
            {

                // Each entry must contain '::'; otherwise index 1 is out of range and the call
                // throws.
                string[] arrayEinzelteile = teile.Split(new[] { "::" }, StringSplitOptions.None);

                string laenge = arrayEinzelteile[0].PadLeft(end);
                string menge = arrayEinzelteile[1].PadLeft(end);
                welleGroesse += laenge;
                welleMenge += menge;

            }

            return string.Format("{0}\r\n{1}", welleGroesse, welleMenge);
        }

        /// <summary>
        /// Writes each customer key on one line, followed by a line with its collected document
        /// numbers. For example, key '1001 Name' with value 'B7 B8 ' gives '1001 Name\r\nB7 B8
        /// \r\n'.
        /// </summary>
        private string _ErmittleAnzeigeTextFuerKundenbestellung(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            Dictionary<string, string> kundenAnzeigeDictionary = _ErstelleKundenAnzeigeDictAus(text);
            
            if (kundenAnzeigeDictionary.Count == 0)
            {
                return string.Empty;
            }

            string textFuerAnzeige = string.Empty;

            foreach (KeyValuePair<string, string> kvp in kundenAnzeigeDictionary)
            {
                textFuerAnzeige += kvp.Key + "\r\n";
                textFuerAnzeige += kvp.Value + "\r\n";
            }
            
            // The text can still be blank when every key and value is blank. For example, an empty
            // customer number and name give the key ' ' with an empty value, and then an empty
            // string is returned.
            if (!string.IsNullOrWhiteSpace(textFuerAnzeige))
                return textFuerAnzeige;
            
            return string.Empty;
        }

        /// <summary>
        /// Returns only the first key enumerated: customer number and name, without document
        /// numbers. It is empty when the column is blank or yields no entries.
        /// </summary>
        private string _ErmittleKundenBestellung(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            Dictionary<string, string> kundenAnzeigeDictionary = _ErstelleKundenAnzeigeDictAus(text);

            if (kundenAnzeigeDictionary.Count == 0)
            {
                return string.Empty;
            }

            return kundenAnzeigeDictionary.First().Key;
        }

        private Dictionary<string, string> _ErstelleKundenAnzeigeDictAus(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new Dictionary<string, string>();
            }

            Dictionary<string, string> kundenAnzeigeDictionary = new Dictionary<string, string>();

            string[] arrayAusSystem = text.Split(new[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string teile in arrayAusSystem)
            {
                // Each entry must contain both '::' and ';;'; otherwise indexing [1] throws.
                string[] arrayEinzelteile = teile.Split(new[] { "::" }, StringSplitOptions.None);

                string values = arrayEinzelteile[1];

                string[] arrayWerte = values.Split(new[] { ";;" }, StringSplitOptions.None);
                
                string nameUndKundennummer = arrayEinzelteile[0].Trim() + " " + arrayWerte[0].Trim();
                string bestellnummer = arrayWerte[1].Trim();
                
                if (!kundenAnzeigeDictionary.ContainsKey(nameUndKundennummer))
                {
                    // The first occurrence of a customer stores the document number with a
                    // trailing space, or an empty string when it is blank.
                    kundenAnzeigeDictionary[nameUndKundennummer] = string.IsNullOrWhiteSpace(bestellnummer) ? string.Empty : bestellnummer + " ";
                }
                else
                {
                    string bestellungdetails = kundenAnzeigeDictionary[nameUndKundennummer];

                    // This is a substring test on the collected text, so a number that already
                    // appears anywhere in it is not added again. An empty document number is
                    // always contained, so it is skipped for a known key.
                    if (bestellungdetails.Contains(bestellnummer))
                    {
                        continue;
                    }

                    bestellungdetails += bestellnummer + " ";
                    kundenAnzeigeDictionary[nameUndKundennummer] = bestellungdetails;
                }
            }
            return kundenAnzeigeDictionary;
        }

        /// <summary>
        /// No generated statements are defined, so all SQL for this mapper comes from the
        /// additional statements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            
        }

        /// <summary>
        /// Returns no parameters for deletion.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(LieferantenBestellungDetails element)
        {
            return new IDataParameter[] { };
        }

        /// <summary>
        /// Returns no parameters for saving.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(LieferantenBestellungDetails element)
        {
            return new IDataParameter[] { };
        }

        /// <summary>
        /// Replaces the error messages with a fresh FehlerObjekt without inspecting the element.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(LieferantenBestellungDetails element)
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }
    }
}
