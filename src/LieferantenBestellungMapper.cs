/*
 * Loads supplier orders with their totals, branch and customer information for a list view,
 * filtered by status, edit date, article data, receipt number, order property, season or a fixed
 * set of order numbers. Each load first restores the SQL fragments set up in
 * _DefiniereZusaetzlicheSqlStatements, blanks the fragments of unused filters, and joins the rest
 * into one SQL batch. That batch fills temp tables for order positions, customers per order and
 * send times, runs the main aggregate select and drops the temp tables. A parameter list built
 * from the same checks goes with the batch, and ErzeugeDatenObjektAus turns each result row into a
 * LieferantenBestellung, parsing the packed customer text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Artikelverwaltung;

namespace ElvoNex.Datenzugriff
{
    public class LieferantenBestellungMapper : DatenMapper<LieferantenBestellung>, ILieferantenBestellungMapper
    {
        #region Private Konstanten

        /// <summary>
        /// Table name put into the {4} slot of the customer subquery by
        /// _ErsetzeAdressdatenInSelect.
        /// </summary>
        private const string _PlatzhalterTabelleAdre = "adre";

        /// <summary>
        /// The four expressions below fill slots {0} to {3} of the customer subquery. ISNULL turns
        /// a missing name part into an empty string, so the concatenation there does not become
        /// NULL.
        /// </summary>
        private const string _PlatzhalterAdreName1 = "ISNULL(adre_name1, '')";
        private const string _PlatzhalterAdreName2 = "ISNULL(adre_name2, '')";
        private const string _PlatzhalterFirma = "ISNULL(adre_firma, '')";
        private const string _PlatzhalterFirma2 = "ISNULL(adre_firma2, '')";

        #endregion


        #region Private Felder

        /// <summary>
        /// Computes the Rabatt of each loaded row from its gross, net and cost purchase values.
        /// </summary>
        private readonly IRabattErmittler _RabattErmittler;

        /// <summary>
        /// Each string field from here on holds an SQL WHERE or JOIN fragment set in
        /// _DefiniereZusaetzlicheSqlStatements. A load sets a fragment to empty when its filter is
        /// unused, so the fragment must be restored before the next load.
        /// </summary>
        private string _BearbeitungsdatumKriterium;

        /// <summary>
        /// Built as a lambda so that it reads the criterion and join fields when it is called,
        /// after the current load has blanked the unused ones. A plain string would keep the
        /// fragments as they were when it was set.
        /// </summary>
        private Func<ServerParameter, string> _SelectIntoTempBpar;

        private string _DropTempBpar;

        private string _SelectIntoTempEdex;

        /// <summary>
        /// A lambda for the same reason as _SelectIntoTempBpar: the edit-date, order-property and
        /// season fragments are read when the batch is built.
        /// </summary>
        private Func<string> _SelectAlleBestellungen;

        private string _DropTempEdex;

        private string _LieferantenArtikelnummerKriterium;

        private string _LieferantenArtikelnummerJoin;

        private string _VedesLieferantenArtikelnummerKriterium;

        private string _VedesLieferantenArtikelnummerJoin;

        private string _ArtikelnummerKriterium;

        private string _ArtikelJoin;

        private string _BestelleigenschaftKriterium;

        private string _AllePositionenKriterium;

        private string _ArtikelmodellKriterium;

        private string _BelegnummerKriterium;

        /// <summary>
        /// Holds the &lt;&lt;PlatzhalterBestellnummer&gt;&gt; marker until a load replaces it with
        /// a comma-separated list of order numbers.
        /// </summary>
        private string _BestellnummernKriterium;

        private string _SaisonKriterium;

        private string _DropTempBparMitKunde;

        #endregion

        #region public-Methoden

        /// <summary>
        /// Loads the orders whose numbers are in bestnummern, up to the status Druckfreigegeben,
        /// with no other filter. A null or empty list returns an empty collection without querying.
        /// Example: [5, 17] becomes "5,17", and the order-number fragment becomes " AND bkop_bestnr
        /// IN ( 5,17 )".
        /// </summary>
        public ObservableCollection<LieferantenBestellung> LadeBestellungenFuer(
            ServerParameter serverParameter, List<int> bestellnummern)
        {
            if (bestellnummern == null || !bestellnummern.Any())
            {
                return new ObservableCollection<LieferantenBestellung>();
            }

            _Initialisiere();

            var bestellungsnummern_WhereText = string.Join(",", bestellnummern);

            // Passing true for the all-positions flag moves the supplier-number and article
            // filters into an order-number subquery. All of them are null here, so that subquery
            // only limits by client.
            var sqlStatement = _ErstelleSelectStatementFuerAlleBestellungen(
                serverParameter, (int)EinkaufsvorgangStatus.Druckfreigegeben, null, null, null, null, true, null, null, 0,
                bestellungsnummern_WhereText);

            // Fills the {0} to {4} slots only after the order numbers are inserted. Any literal
            // brace added to the SQL would have to be doubled for string.Format.
            sqlStatement = _ErsetzeAdressdatenInSelect(sqlStatement);
            var parameter = _ErstelleParameterFuerAlleBestellungen(
                serverParameter, (int)EinkaufsvorgangStatus.Druckfreigegeben, null, null, null, null, null, null, 0);

            return _FuehreSqlStatementAus(serverParameter, parameter, sqlStatement);
        }

        /// <summary>
        /// Loads orders for the list filter. An empty or whitespace string, a null date or a season
        /// key of 0 or less leaves that filter out. Text filters are passed to LIKE unchanged, so
        /// any wildcards must already be in the values.
        /// </summary>
        public ObservableCollection<LieferantenBestellung> LadeAlleBestellungenFuerFilter(ServerParameter serverParameter,
            int status, DateTime? bearbeitungsDatum, string lieferantenArtikelnummer, string artikelnummer,
            string bestellEigenschaft, bool alleAuftragpositionenAnzeigen, string belegnummer, string modell, int keySaison)
        {
            // Restores the criterion and join templates that an earlier call blanked or filled.
            _Initialisiere();

            var sqlStatement = _ErstelleSelectStatementFuerAlleBestellungen(serverParameter, status,
                bearbeitungsDatum, lieferantenArtikelnummer, artikelnummer, bestellEigenschaft,
                alleAuftragpositionenAnzeigen, belegnummer, modell, keySaison, string.Empty);

            // Fills the address slots before execution; the SQL cannot run with the {0} to {4}
            // markers still in it.
            sqlStatement = _ErsetzeAdressdatenInSelect(sqlStatement);

            // The parameters are chosen by the same checks that kept or blanked the fragments, so
            // each placeholder left in the SQL has a parameter.
            var parameter = _ErstelleParameterFuerAlleBestellungen(serverParameter, status, bearbeitungsDatum,
                lieferantenArtikelnummer, artikelnummer, bestellEigenschaft, belegnummer, modell, keySaison);

            return _FuehreSqlStatementAus(serverParameter, parameter, sqlStatement);
        }

        #endregion

        #region protected-Methoden

        /// <summary>
        /// Replaces slots {0} to {3} with the ISNULL name and company expressions and slot {4} with
        /// the table name, by index. A derived mapper can override this to supply other columns or
        /// another table for the customer addresses.
        /// </summary>
        protected virtual string _ErsetzeAdressdatenInSelect(string sqlSelect)
        {
            return string.Format(sqlSelect, _PlatzhalterAdreName1, _PlatzhalterAdreName2, _PlatzhalterFirma, _PlatzhalterFirma2, _PlatzhalterTabelleAdre);
        }

        #endregion

        #region private Methoden

        /// <summary>
        /// Blanks the fragments of unused filters and then calls both lambdas, so the returned
        /// batch only contains the conditions in use. The parts run in order: #temp_bpar and
        /// #temp_bparMitKunde (built from #temp_bpar), #temp_edex, the main select that reads all
        /// three, and the drops. Dropping at the end of the batch lets a later load on the same
        /// session create the temp tables again.
        /// </summary>
        private string _ErstelleSelectStatementFuerAlleBestellungen(
            ServerParameter serverParameter, int status, DateTime? bearbeitungsDatum, string lieferantenArtikelnummer, string artikelnummer,
            string bestellEigenschaft, bool alleAuftragpositionenAnzeigen, string belegnummer, string modell, int keySaison, string bestellnummern)
        {
            // The edit-date filter is left out for status Neu and when no date is given.
            if (!_BearbeitungsdatumBeruecksichtigen(status, bearbeitungsDatum))
            {
                _BearbeitungsdatumKriterium = String.Empty;
            }

            // When no supplier article number is given, both join and criterion variants are
            // cleared. This covers the plain aaus join and the one extended by the attr join.
            if (!_LieferantenArtikelnummerBeruecksichtigen(lieferantenArtikelnummer))
            {
                _LieferantenArtikelnummerKriterium = String.Empty;
                _LieferantenArtikelnummerJoin = String.Empty;
                _VedesLieferantenArtikelnummerJoin = String.Empty;
                _VedesLieferantenArtikelnummerKriterium = String.Empty;
            }

            _ErstelleArtikelFilter(artikelnummer, modell);
            _ErstelleBelegnummerFilter(belegnummer);

            if (!_BestelleigenschaftBeruecksichtigen(bestellEigenschaft))
            {
                _BestelleigenschaftKriterium = String.Empty;
            }

            // Must run after the article and supplier-number fragments are settled, because it
            // copies them into a subquery and then clears them.
            if (alleAuftragpositionenAnzeigen)
            {
                _ErstelleAllePositionenSelect(serverParameter);
            }

            if (!_SaisonBeruecksichtigen(keySaison))
            {
                _SaisonKriterium = String.Empty;
            }

            // With an empty string (the list filter passes string.Empty) the order-number fragment
            // is cleared. Otherwise the marker is replaced, and it is gone from the field until
            // the fragments are restored.
            if (!_BestellnummernBeruecksichtigen(bestellnummern))
            {
                _BestellnummernKriterium = String.Empty;
            }
            else
            {
                _BestellnummernKriterium = _BestellnummernKriterium.Replace("<<PlatzhalterBestellnummer>>", bestellnummern);
            }

            return $"{_SelectIntoTempBpar(serverParameter)}; {_SelectIntoTempEdex}; {_SelectAlleBestellungen()}; {_DropTempBpar}; {_DropTempEdex}; {_DropTempBparMitKunde};";
        }

        /// <summary>
        /// Blanks the receipt-number criterion when belegnummer is empty or whitespace; the
        /// criterion matches either the order's Auftragsnr or the supplier's order reference.
        /// </summary>
        private void _ErstelleBelegnummerFilter(string belegnummer)
        {
            if (!_BelegnummerBeruecksichtigen(belegnummer))
            {
                _BelegnummerKriterium = String.Empty;
            }
        }

        /// <summary>
        /// Blanks the article-number and model criteria one by one. The agru join is blanked only
        /// when both are unused, since each criterion reads agru columns.
        /// </summary>
        private void _ErstelleArtikelFilter(string artikelnummer, string modell)
        {
            if (!_ArtikelnummerBeruecksichtigen(artikelnummer))
            {
                _ArtikelnummerKriterium = String.Empty;
            }

            if (!_ArtikelmodellBeruecksichtigen(modell))
            {
                _ArtikelmodellKriterium = String.Empty;
            }

            if (!_ArtikelnummerBeruecksichtigen(artikelnummer) && !_ArtikelmodellBeruecksichtigen(modell))
            {
                _ArtikelJoin = String.Empty;
            }
        }

        /// <summary>
        /// Rewrites the article filters as a restriction on whole orders. Orders that have at least
        /// one matching position are kept by a bkop_bestnr IN subquery over bpar. The
        /// position-level fragments are then cleared, so #temp_bpar takes in every position of
        /// those orders, not only the matching ones.
        /// </summary>
        private void _ErstelleAllePositionenSelect(ServerParameter serverParameter)
        {
            _AllePositionenKriterium = String.Empty;
            // The subquery uses the Vedes join and criterion when IposVedes is set. The Vedes
            // criterion has no leading space and relies on the space before it.
            _AllePositionenKriterium =
                " AND bkop_bestnr IN (" +
                "SELECT DISTINCT bpar_bestnr FROM dbo.bpar " +
                _LieferantenArtikelnummerJoin + (serverParameter.IposVedes ? _VedesLieferantenArtikelnummerJoin : "") + _ArtikelJoin + " WHERE bkop_mandant = @Mandant " + (serverParameter.IposVedes ? _VedesLieferantenArtikelnummerKriterium : _LieferantenArtikelnummerKriterium) + _ArtikelnummerKriterium + _ArtikelmodellKriterium + ")";
            _LieferantenArtikelnummerKriterium = String.Empty;
            _LieferantenArtikelnummerJoin = String.Empty;
            _VedesLieferantenArtikelnummerKriterium = String.Empty;
            _VedesLieferantenArtikelnummerJoin = String.Empty;
            _ArtikelnummerKriterium = String.Empty;
            _ArtikelmodellKriterium = String.Empty;
            _ArtikelJoin = String.Empty;
        }

        private IDataParameter[] _ErstelleParameterFuerAlleBestellungen(ServerParameter parameter, int status,
            DateTime? bearbeitungsDatum, string lieferantenArtikelnummer, string artikelnummer,
            string bestellEigenschaft, string belegnummer, string modell, int keySaison)
        {
            var parameterList = new List<IDataParameter>
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@Status", status)
            };

            if (_BelegnummerBeruecksichtigen(belegnummer))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Belegnummer", belegnummer));
            }

            if (_BearbeitungsdatumBeruecksichtigen(status, bearbeitungsDatum))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@BearbeitungsDatum", bearbeitungsDatum));
            }

            if (_LieferantenArtikelnummerBeruecksichtigen(lieferantenArtikelnummer))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@LieferantenArtikelnummer",
                    lieferantenArtikelnummer));

                // The Vedes criterion compares the same search text against a second column under
                // its own parameter name, so the value is added twice.
                if (parameter.IposVedes)
                {
                    parameterList.Add(Abfragen.ErzeugeParameter("@VedesLieferantenArtikelnummer",
                        lieferantenArtikelnummer));
                }
            }

            if (_ArtikelnummerBeruecksichtigen(artikelnummer))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Artikelnummer", artikelnummer));
            }

            if (_BestelleigenschaftBeruecksichtigen(bestellEigenschaft))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Bestelleigenschaft", bestellEigenschaft));
            }

            if (_ArtikelmodellBeruecksichtigen(modell))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@Artikelmodell", modell));
            }

            if (_SaisonBeruecksichtigen(keySaison))
            {
                parameterList.Add(Abfragen.ErzeugeParameter("@KeySaison", keySaison));
            }

            return parameterList.ToArray();
        }


        /// <summary>
        /// Example: status Neu with a date gives false; any other status with a date gives true; a
        /// null date always gives false.
        /// </summary>
        private bool _BearbeitungsdatumBeruecksichtigen(int status, DateTime? bearbeitungsDatum)
        {
            return status != (int)EinkaufsvorgangStatus.Neu && bearbeitungsDatum != null;
        }

        private bool _LieferantenArtikelnummerBeruecksichtigen(string lieferantenArtikelnummer)
        {
            return !string.IsNullOrWhiteSpace(lieferantenArtikelnummer);
        }

        private bool _ArtikelnummerBeruecksichtigen(string artikelnummer)
        {
            return !string.IsNullOrWhiteSpace(artikelnummer);
        }

        private bool _BestelleigenschaftBeruecksichtigen(string bestellEigenschaft)
        {
            return !string.IsNullOrWhiteSpace(bestellEigenschaft);
        }

        private bool _BelegnummerBeruecksichtigen(string belegnummer)
        {
            return !string.IsNullOrWhiteSpace(belegnummer);
        }

        private bool _ArtikelmodellBeruecksichtigen(string modell)
        {
            return !string.IsNullOrWhiteSpace(modell);
        }

        /// <summary>
        /// A season key of 0 or below means no season filter.
        /// </summary>
        private bool _SaisonBeruecksichtigen(int keySaison)
        {
            return keySaison > 0;
        }

        private bool _BestellnummernBeruecksichtigen(string bestellnummern)
        {
            return !string.IsNullOrWhiteSpace(bestellnummern);
        }

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Uses a new RabattErmittler for discount calculation.
        /// </summary>
        public LieferantenBestellungMapper()
            : this(new RabattErmittler())
        {
        }

        /// <summary>
        /// Lets the caller supply the discount calculation, for example a test double.
        /// </summary>
        public LieferantenBestellungMapper(IRabattErmittler rabattErmittler)
        {
            _RabattErmittler = rabattErmittler;
        }

        #endregion

        #region implementierte abtrakte Methoden

        /// <summary>
        /// Sets the start values of all fragments and both lambdas. The batch is put together from
        /// these values when a load builds its SQL.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            base._DefiniereZusaetzlicheSqlStatements();

            // Used twice: in the ON clause of the bkop join in #temp_bpar and in the WHERE of the
            // main select.
            _BearbeitungsdatumKriterium = " AND bkop_editdat >= @BearbeitungsDatum";

            _BelegnummerKriterium = " AND (CONVERT(VARCHAR(20), bkop_auftragsnr) LIKE @Belegnummer" +
                                    " OR bkop_auftrag_lief LIKE @Belegnummer)";

            _LieferantenArtikelnummerKriterium =
                " AND CONVERT(VARCHAR, aaus_lianr) LIKE @LieferantenArtikelnummer";
            _LieferantenArtikelnummerJoin =
                " JOIN dbo.aaus ON aaus_mandant = bpar_mandant AND aaus_key_agru = bpar_key_agru AND aaus_key_aaus = bpar_key_aaus";

            _VedesLieferantenArtikelnummerJoin =
                " JOIN dbo.attr ON attr_mandant = bpar_mandant AND attr_key_agru = bpar_key_agru AND attr_key_aaus = bpar_key_aaus";

            // Matches the supplier article number in aaus or the Vedes supplier number in attr, so
            // it needs both the aaus and the attr join.
            _VedesLieferantenArtikelnummerKriterium =
                "AND (CONVERT(VARCHAR, aaus_lianr) LIKE @LieferantenArtikelnummer OR CONVERT(VARCHAR, attr_vedes_lieferantenanr) LIKE @VedesLieferantenArtikelnummer)";

            _ArtikelnummerKriterium = " AND CONVERT(VARCHAR, agru_anr) LIKE @Artikelnummer";

            _ArtikelmodellKriterium = " AND CONVERT(VARCHAR(30), agru_libez) LIKE @Artikelmodell";

            _ArtikelJoin = " JOIN dbo.agru ON agru_mandant = bpar_mandant AND agru_key_agru = bpar_key_agru";

            _BestelleigenschaftKriterium = " AND CONVERT(VARCHAR, bkop_beig) LIKE @Bestelleigenschaft";

            _SaisonKriterium = " AND bkop_key_saison = @KeySaison";

            _AllePositionenKriterium = String.Empty;

            // The marker is replaced with plain numbers, not a parameter, because a single SQL
            // parameter cannot stand for an IN list.
            _BestellnummernKriterium = " AND bkop_bestnr IN ( <<PlatzhalterBestellnummer>> )";

            // MBM is 0 when the supplier's minimum quantity for the article exceeds the summed
            // quantity of that article in the order; MBW is 0 when the supplier's minimum order
            // value exceeds the order's sum of quantity times EK. fili_kurz is kept only when
            // exactly one branch has a positive quantity in the order. KundenDispos packs each
            // disposed customer as '@@' number '::' name ';;' receipt number, and STUFF drops the
            // first '@@'. Company names are used when adre_kategorie is not 0. The second select
            // joins all KundenDispos of one order with '@@' into Kunde.
            _SelectIntoTempBpar =
                serverParameter =>
                    @"
SELECT DISTINCT bpar_bestnr, 
 bpar_key_agru, 
 bpar_key_aaus,
 MBM = CASE WHEN ISNULL(ambm_mindest_menge, 0) > (SELECT SUM(bpag_menge) FROM dbo.bpag WHERE bpag_mandant = @Mandant AND bpag_bestnr = bkop_bestnr AND bpag_key_agru = bpar_key_agru ) THEN 0
			ELSE 1
	   END,
 MBW = CASE WHEN ISNULL(lief_mbw, 0) > (SELECT SUM(bpag_menge * bpag_ek) FROM dbo.bpag WHERE bpag_mandant = @Mandant AND bpag_bestnr = bkop_bestnr) THEN 0
			ELSE 1
	   END,
 fili_kurz  = CASE WHEN (SELECT COUNT(DISTINCT bpag_key_fili) FROM dbo.bpag WHERE bpag_mandant = @Mandant AND bpag_bestnr = bkop_bestnr AND bpag_menge > 0) = 1  THEN fili_kurz
			ELSE ''
	   END,
 KundenDispos = STUFF((SELECT DISTINCT (SELECT '@@' +  CONVERT(VARCHAR(10),kund_kund) + '::' + 
                               CASE WHEN ISNULL(adre_kategorie, 0) = 0 
                               THEN LTRIM(RTRIM(LTRIM(RTRIM({0})) + ' ' + LTRIM(RTRIM({1}))))
                               ELSE LTRIM(RTRIM(LTRIM(RTRIM({2})) + ' ' + LTRIM(RTRIM({3}))))
                               END + ';;' + ISNULL(blgk_belegnummer, '') AS [text()]
                               FROM dbo.diku
                               JOIN dbo.kund ON kund_key_kund = diku_key_kund
                               JOIN dbo.{4} ON adre_key_adre = kund_key_kund AND adre_ansart = diku_ansart AND adre_typ = 2
                               LEFT JOIN dbo.bldi b1 ON b1.bldi_key_diku = diku_key_diku
                               LEFT JOIN dbo.blgk ON blgk_key_blgk = b1.bldi_key_blgk
                               WHERE diku_mandant  = bpag_mandant
                                 AND diku_bestnr   = bkop_bestnr
                                 AND diku_key_agru = bpag_key_agru
                                 AND diku_key_aaus = bpag_key_aaus
                                 AND diku_lfdnr    = bpag_lfd_nr
                                 AND diku_key_fili = fili_key_fili
							   GROUP BY diku_mandant, 
										diku_bestnr,  
										diku_key_agru,
										diku_key_aaus,
										diku_lfdnr,
										kund_kund,
										adre_kategorie,
										adre_name1,  
										adre_name2,
										adre_firma,
										adre_firma2,
										blgk_belegnummer  
                               FOR XML PATH(''),Type, Root).value('root[1]','NVARCHAR(MAX)')), 1, 2, '')
 INTO #temp_bpar
 FROM dbo.bpar
 JOIN dbo.bkop
   ON bpar_bestnr     = bkop_bestnr
  AND bkop_mandant   = @Mandant
  AND bkop_statusWE  <= @Status
"
                    + _BearbeitungsdatumKriterium + _BelegnummerKriterium + _BestellnummernKriterium
                    + _LieferantenArtikelnummerJoin + (serverParameter.IposVedes ? _VedesLieferantenArtikelnummerJoin : "") + _ArtikelJoin
                    +
                    @"
LEFT JOIN dbo.bpag
       ON bpag_mandant = bpar_mandant
      AND bpag_key_agru = bpar_key_agru
      AND bpag_key_aaus = bpar_key_aaus
      AND bpag_bestnr = bpar_bestnr
LEFT JOIN dbo.fili ON fili_mandant = @Mandant AND fili_key_fili = bpag_key_fili
LEFT JOIN dbo.ambm ON ambm_mandant = @Mandant AND ambm_key_lief = bkop_key_lief AND ambm_key_agru = bpar_key_agru AND ambm_key_aaus = bpar_key_aaus
LEFT JOIN dbo.lief ON lief_mandant = @Mandant and lief_key_lief = bkop_key_lief
    WHERE bpar_mandant = @Mandant AND bpag_menge > 0
" + (serverParameter.IposVedes ? _VedesLieferantenArtikelnummerKriterium : _LieferantenArtikelnummerKriterium) + _ArtikelnummerKriterium + _ArtikelmodellKriterium +
                    _AllePositionenKriterium
                    +
                    @"

SELECT DISTINCT t2.bpar_bestnr, 
 t2.bpar_key_agru, 
 t2.bpar_key_aaus,
 t2.MBM,
 t2.MBW,
 t2.fili_kurz,
 Kunde = STUFF((SELECT '@@' + LTRIM(RTRIM(CONVERT(NVARCHAR(MAX), t1.KundenDispos))) FROM #temp_bpar t1
                  WHERE (t1.bpar_bestnr = t2.bpar_bestnr) FOR XML PATH(''),Type, Root).value('root[1]','NVARCHAR(MAX)') ,1,2,'')

 INTO #temp_bparMitKunde
 FROM #temp_bpar t2
";

            // Keeps, for each order number, the latest time it was sent, ignoring rows with no
            // send time. The main select joins it with LEFT OUTER JOIN, so orders that were never
            // sent get a null gesendet.
            _SelectIntoTempEdex
                =
                @"
SELECT edex_bestnr AS BestNr , max(edex_gesendet) AS gesendet
  INTO #temp_edex
  FROM dbo.edex
 WHERE edex_mandant = @Mandant
   AND edex_gesendet IS NOT NULL
 GROUP by edex_bestnr
";

            // Aggregates one row per order from its positions with positive quantity. Net EK minus
            // the supplier minimum order value gives DiffMbw: net 480 against a minimum of 500
            // gives -20. MBM and MBW take the minimum over the order's positions, so one position
            // at 0 makes the whole order 0. HAVING drops orders whose summed quantity is 0 or
            // less. Liefertermin1 is the earliest delivery date among positions with quantity.
            _SelectAlleBestellungen = () => @"
         SELECT bkop_bestnr,
                bkop_Auftragsnr,
                bkop_key_lief,
                bkop_bestellt,
                bkop_gedruckt,
                bkop_statusbest,
                bkop_statusWE,
                bkop_auftrag_lief,
                bkop_editdat,
                bkop_beig,
                beig_bez,
                bkop_art_edi,
                sais_saison,
                sais_bez,
                lief_lief,
                lief_kurz,
                lief_mbw,
                bkop_memo = CONVERT( VARCHAR(300),bkop_memo),
                Menge = SUM(bpag_menge),
                Ek_brutto  = ROUND(SUM(bpag_menge * bpag_ek_brutto), 2),
                EK_Netto   = ROUND(SUM(bpag_menge*bpag_ek),2),
                EK_Kosten  = ROUND(SUM(bpag_ek_kosten),2),
                VK_Wert    = ROUND(SUM(bpag_menge*bpag_vk_soll_brutto),2),
                DiffMbw    = ROUND(SUM(bpag_menge*bpag_ek),2) - ISNULL(lief_mbw, 0),
                MengeOffen = SUM(bpag_menge - ISNULL(bpag_eing_menge, 0)),
                AnzahlArtikel = (SELECT COUNT(bpar_key_agru)
                         FROM #temp_bparMitKunde
                        WHERE bpar_bestnr = bkop_bestnr),
                lief_edem_empf,
                lief_edem_abse,
                lief_edi_abrufart,
                lief_key_mkto_abruf,
                lief_key_mkto_versand,
                gesendet,
                Liefertermin1 = (SELECT MIN(bpag_liefzeit) FROM dbo.bpag WHERE bpag_mandant = bkop_mandant AND bpag_bestnr = bkop_bestnr and bpag_menge > 0),
                AnFiliale1 = MIN(fili_fili),
                AnFiliale2 = MAX(fili_fili),
                ISNULL(lief_ek_abwicklung, '') lief_ek_abwicklung, 
                #temp_bparMitKunde.fili_kurz,
                MBM = (SELECT MIN (MBM) FROM #temp_bpar WHERE #temp_bpar.bpar_bestnr = bkop_bestnr), 
                MBW = (SELECT MIN (MBW) FROM #temp_bpar WHERE #temp_bpar.bpar_bestnr = bkop_bestnr), 
				nose_mindestauftragswert = ISNULL(nose_mindestauftragswert, 0),
				nose_maximalauftragswert = ISNULL(nose_maximalauftragswert, 0),
                #temp_bparMitKunde.Kunde
           FROM dbo.bkop
           JOIN dbo.lief ON lief_mandant = @Mandant AND lief_key_lief = bkop_key_lief
           JOIN #temp_bparMitKunde On bpar_bestnr = bkop_bestnr
           JOIN dbo.bpag ON bpag_mandant = @Mandant AND bpag_bestnr   = bkop_bestnr AND bpag_key_agru = bpar_key_agru AND bpag_key_aaus = bpar_key_aaus
           JOIN dbo.fili ON fili_mandant = @Mandant AND fili_key_fili = bpag_key_fili
LEFT OUTER JOIN #temp_edex ON BestNr = bkop_bestnr
      LEFT JOIN dbo.beig ON beig_mandant = @Mandant AND beig_eigenschaft = bkop_beig
      LEFT JOIN dbo.sais ON sais_mandant = @Mandant AND sais_key_saison  = bkop_key_saison
	  LEFT JOIN dbo.nose ON nose_mandant = @Mandant AND nose_key_lief = bkop_key_lief
          WHERE bkop_statusWE <= @Status
            AND bkop_mandant     =  @Mandant
" + _BearbeitungsdatumKriterium + _BestelleigenschaftKriterium + _SaisonKriterium +
                                                      @"
GROUP BY bkop_mandant,
         bkop_bestnr,
         bkop_Auftragsnr,
         bkop_key_lief,
         bkop_bestellt,
         bkop_gedruckt,
         bkop_statusbest,
         bkop_statusWE,
         bkop_auftrag_lief,
         bkop_editdat,
         bkop_beig,
         beig_bez,
         bkop_art_edi,
         sais_saison,
         sais_bez,
         lief_lief,
         lief_kurz,
         lief_mbw,
         lief_edem_empf,
         lief_edem_abse,
         lief_edi_abrufart,
         lief_key_mkto_abruf,
         lief_key_mkto_versand,
         gesendet,
         CONVERT(VARCHAR(300),bkop_memo),
         lief_ek_abwicklung,
         #temp_bparMitKunde.fili_kurz,
         #temp_bparMitKunde.Kunde,
	     nose_mindestauftragswert,
		 nose_maximalauftragswert
  HAVING SUM(bpag_menge) > 0
ORDER BY bkop_Auftragsnr
";

            // The drop statements run at the end of the same batch, after the main select has read
            // the temp tables.
            _DropTempBpar = "DROP TABLE #temp_bpar";

            _DropTempEdex = "DROP TABLE #temp_edex";

            _DropTempBparMitKunde = "DROP TABLE #temp_bparMitKunde";
        }

        /// <summary>
        /// No key fields are checked.
        /// </summary>
        protected override void _PruefeSchluesselFelder(LieferantenBestellung element)
        {
        }

        /// <summary>
        /// Maps one result row by column name; the names must match the aliases in the main select.
        /// Ek_brutto, EK_Netto and EK_Kosten are read a second time for the discount. The Kunde
        /// text is parsed twice: once for the first customer and once for the full display text.
        /// </summary>
        public override LieferantenBestellung ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new LieferantenBestellung
            {
                bkop_bestnr = _ErmittleWert<int>(datensatz, "bkop_bestnr"),
                bkop_Auftragsnr = _ErmittleWert<string>(datensatz, "bkop_Auftragsnr"),
                bkop_bestellt = _ErmittleWert<DateTime>(datensatz, "bkop_bestellt"),
                bkop_gedruckt = _ErmittleWert<DateTime?>(datensatz, "bkop_gedruckt"),
                bkop_statusWE = _ErmittleWert<byte>(datensatz, "bkop_statusWE"),
                bkop_auftrag_lief = _ErmittleWert<string>(datensatz, "bkop_auftrag_lief"),
                bkop_beig = _ErmittleWert<string>(datensatz, "bkop_beig"),
                bkop_art_edi = _ErmittleWert<byte?>(datensatz, "bkop_art_edi"),
                sais_bez = _ErmittleWert<string>(datensatz, "sais_bez"),
                bkop_key_lief = _ErmittleWert<int>(datensatz, "bkop_key_lief"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                lief_ek_abwicklung = _ErmittleWert<string>(datensatz, "lief_ek_abwicklung"),
                bkop_memo = _ErmittleWert<string>(datensatz, "bkop_memo"),
                Menge = _ErmittleWert<decimal>(datensatz, "Menge"),
                Ek_brutto = _ErmittleWert<decimal>(datensatz, "Ek_brutto"),
                EK_Netto = _ErmittleWert<decimal>(datensatz, "EK_Netto"),
                EK_Kosten = _ErmittleWert<decimal>(datensatz, "EK_Kosten"),
                VK_Wert = _ErmittleWert<decimal>(datensatz, "VK_Wert"),
                lief_mbw = _ErmittleWert<decimal>(datensatz, "lief_mbw"),
                DiffMbw = _ErmittleWert<decimal>(datensatz, "DiffMbw"),
                MengeOffen = _ErmittleWert<decimal>(datensatz, "MengeOffen"),
                AnzahlArtikel = _ErmittleWert<int>(datensatz, "AnzahlArtikel"),
                lief_edem_empf = _ErmittleWert<decimal?>(datensatz, "lief_edem_empf"),
                lief_edi_abrufart = _ErmittleWert<bool>(datensatz, "lief_edi_abrufart"),
                lief_key_mkto_abruf = _ErmittleWert<int?>(datensatz, "lief_key_mkto_abruf"),
                lief_key_mkto_versand = _ErmittleWert<int?>(datensatz, "lief_key_mkto_versand"),
                gesendet = _ErmittleWert<DateTime?>(datensatz, "gesendet"),
                Liefertermin1 = _ErmittleWert<DateTime>(datensatz, "Liefertermin1"),
                bkop_editdat = _ErmittleWert<DateTime>(datensatz, "bkop_editdat"),
                Rabatt = _RabattErmittler.BerechneRabatt(_ErmittleWert<decimal>(datensatz, "Ek_brutto"),
                                 _ErmittleWert<decimal>(datensatz, "EK_Netto"),
                                 _ErmittleWert<decimal>(datensatz, "EK_Kosten")),
                MBM = _ErmittleWert<bool>(datensatz, "MBM"),
                MBW = _ErmittleWert<bool>(datensatz, "MBW"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                nose_mindestauftragswert = _ErmittleWert<decimal>(datensatz, "nose_mindestauftragswert"), 
				nose_maximalauftragswert = _ErmittleWert<decimal>(datensatz, "nose_maximalauftragswert"),
                Kunde = _ErmittleKundenBestellung(_ErmittleWert<string>(datensatz, "Kunde")),
                AnzeigeTextFuerKundenbestellung = _ErmittleAnzeigeTextFuerKundenbestellung(_ErmittleWert<string>(datensatz, "Kunde"))
            };
        }

        /// <summary>
        /// Builds a display text from the parsed customers: each customer key and its
        /// receipt-number text, each on its own CRLF-terminated line. A null, empty or whitespace
        /// input returns an empty string.
        /// </summary>
        private string _ErmittleAnzeigeTextFuerKundenbestellung(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            var dictKundenAnzeige = _ErstelleKundenAnzeigeDictAus(text);

            if (dictKundenAnzeige.Count == 0)
            {
                return string.Empty;
            }

            var anzeigeText = string.Empty;

            foreach (var kundendaten in dictKundenAnzeige)
            {
                anzeigeText += kundendaten.Key + "\r\n";
                anzeigeText += kundendaten.Value + "\r\n";
            }

            if (!string.IsNullOrWhiteSpace(anzeigeText))
            {
                return anzeigeText;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the key of the first entry the parsed dictionary enumerates, that is customer
        /// number and name, or an empty string when the text is empty.
        /// </summary>
        private string _ErmittleKundenBestellung(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            var dictKundenAnzeige = _ErstelleKundenAnzeigeDictAus(text);

            if (dictKundenAnzeige.Count == 0)
            {
                return string.Empty;
            }

            return dictKundenAnzeige.First().Key;
        }

        private Dictionary<string, string> _ErstelleKundenAnzeigeDictAus(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return new Dictionary<string, string>();
            }

            var dictTemp = new Dictionary<string, string>();
            var kundennummmern = text.Split(new[] { "@@" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var kundennummer in kundennummmern)
            {
                var kundeAdresse = kundennummer.Split(new[] { "::" }, StringSplitOptions.None);
                var kundeBestellnummer = kundeAdresse[1].Split(new[] { ";;" }, StringSplitOptions.None);
                var kunde = kundeAdresse[0].Trim() + " " + kundeBestellnummer[0].Trim();
                var bestellnummer = kundeBestellnummer[1].Trim();

                if (!dictTemp.ContainsKey(kunde))
                {
                    // An empty receipt number gives an empty value, not a single space.
                    dictTemp[kunde] = string.IsNullOrWhiteSpace(bestellnummer) ? string.Empty : bestellnummer + " ";
                }
                else
                {
                    var anzeigetext = dictTemp[kunde];

                    if (!anzeigetext.Contains(bestellnummer))
                    {
                        anzeigetext += bestellnummer + " ";
                        dictTemp[kunde] = anzeigetext;
                    }
                }
            }

            return dictTemp;
        }

        /// <summary>
        /// No generated SQL statements are defined here.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        /// <summary>
        /// The delete and save parameter lists are empty.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(LieferantenBestellung element)
        {
            return new IDataParameter[] { };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(LieferantenBestellung element)
        {
            return new IDataParameter[] { };
        }

        /// <summary>
        /// Sets a new, empty FehlerObjekt as the current error messages.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(LieferantenBestellung element)
        {
            AktuelleFehlermeldungen = new FehlerObjekt();
        }

        #endregion
    }
}
