/*
 * Loads orders from dbo.bkop for one mandant, with quantities and values summed over their bpag
 * positions, filtered by statusWE, optionally by order date and by an article number on dbo.aaus.
 * HoleAlleFuerParameter resets the join text, then builds the filter through _WandleFilter. That
 * call must come before _ErstelleSqlStat, because _ErstelleFilter is where _LiefArtNrJoin receives
 * its join. The method then collects parameters, assembles one SQL text from four parts and passes
 * it to _FuelleListe. The parts create two temporary tables, run the main query and drop the
 * tables again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class OrderMapper : DatenMapper< Order >, IOrderMapper
    {
        #region fields

        /// <summary>
        /// The four statement parts are assigned in _DefiniereGenerierteSqlStatements and
        /// concatenated in this order by _ErstelleSqlStat.
        /// </summary>
        private string _SqlTempBpar;
        private string _SqlTempEdex;
        private string _SqlHoleAuftraege;
        private string _SqlLoescheTempTab;
        /// <summary>
        /// Join to dbo.aaus needed by the article number filter. It carries state from
        /// _ErstelleFilter to _ErstelleSqlStat within one call.
        /// </summary>
        private string _LiefArtNrJoin;

        #endregion

        #region public members

        public ObservableCollection < Order > HoleAlleFuerParameter( ServerParameter serverParameter,
                                                                     OrderFilterParameter parameter )
        {
            _PruefeServerParameter( serverParameter );

            // Reset here so that a join set by an earlier call is not reused when this call has no
            // article number.
            _LiefArtNrJoin = string.Empty;

            string datumKrit = string.Empty;
            // Status is an upper bound: with Status 2, orders with statusWE 0, 1 or 2 qualify.
            string bkopStatus = " AND bkop_statusWE <= @BkopStatus";

            // The date lower bound applies only with status 4; for any other status DatumAb is
            // ignored even when it is set.
            if ( parameter.DatumAb.HasValue && parameter.Status == 4 )
            {
                datumKrit = "  AND bkop_bestellt >= @DatumAb";
            }

            _WandleFilter( serverParameter, parameter.LiefArtNr );
            // Called after _WandleFilter, which has just replaced _FilterWandler and added
            // @Mandant to its parameter list.
            Dictionary < string, object > listeDerParameter = _ErstelleParameterliste();
            listeDerParameter.Add( "@BkopStatus", parameter.Status );

            // @DatumAb is added only when its placeholder text is used, so the parameters and the
            // SQL stay in step.
            if ( datumKrit.Length > 0 )
            {
                listeDerParameter.Add( "@DatumAb", parameter.DatumAb.Value );
            }

            // The status, date and join placeholders are replaced first;
            // _ErgaenzeStatementUmFilter receives the text with <<PlatzhalterWhere>> still in it.
            string sqlStat = _ErgaenzeStatementUmFilter( _ErstelleSqlStat( bkopStatus, datumKrit ) );

            IList < Order > abbildung = new List < Order >();

            _FuelleListe( serverParameter, sqlStat, Abfragen.ErzeugeParameterAus( listeDerParameter ), abbildung );

            return new ObservableCollection < Order >( abbildung );
        }

        #endregion

        #region private members

        private List < Filterkriterium > _ErstelleFilter( string liefArtNr )
        {
            var filterkriterien = new List < Filterkriterium >();

            // A null, empty or whitespace value adds no criterion and leaves the join empty.
            // Otherwise the LIKE criterion on aaus_lianr needs the aaus join, so both are set
            // together.
            if ( !string.IsNullOrWhiteSpace( liefArtNr ) )
            {
                string wert = liefArtNr.ErsetzeSuchplatzhalter();
                _LiefArtNrJoin =
                    "  JOIN dbo.aaus ON aaus_mandant = bpag_mandant AND aaus_key_agru = bpag_key_agru AND aaus_key_aaus = bpag_key_aaus ";
                filterkriterien.Add( new Filterkriterium
                                         {
                                             Tabellenfeld = "aaus_lianr",
                                             Filtertyp = Filtertyp.String,
                                             Operator = Operator.Like,
                                             Wert = wert
                                         } );
            }

            return filterkriterien;
        }

        private void _WandleFilter( ServerParameter serverParameter, string liefArtNr )
        {
            // A new FilterWandler per call, so criteria from an earlier call are not carried over;
            // @Mandant is added after Wandle.
            _FilterWandler = new FilterWandler();
            _FilterWandler.Wandle( _ErstelleFilter( liefArtNr ) );
            _FilterWandler.Parameterliste.Add( "@Mandant", serverParameter.Mandant );
        }

        private string _ErstelleSqlStat( string bkopStatus, string datumKrit )
        {
            var sqlStatement = new StringBuilder();
            sqlStatement.Append( _SqlTempBpar );
            sqlStatement.Append( _SqlTempEdex );
            sqlStatement.Append( _SqlHoleAuftraege );
            sqlStatement.Append( _SqlLoescheTempTab );

            // StringBuilder.Replace replaces every occurrence, so the status and date criteria
            // reach both the #temp_bpar query and the main query.
            sqlStatement.Replace( "<<BkopStatus>>", bkopStatus );
            sqlStatement.Replace( "<<DatumKrit>>", datumKrit );

            sqlStatement.Replace( "<<LiefArtNrJoin>>", _LiefArtNrJoin );

            return sqlStatement.ToString();
        }

        public override Order ErzeugeDatenObjektAus( IDataRecord datensatz )
        {
            return new Order
                       {
                           bkop_bestnr = _ErmittleWert <int>( datensatz, "bkop_bestnr" ),
                           bkop_auftragsnr = _ErmittleWert <string>( datensatz, "bkop_auftragsnr" ),
                           bkop_key_lief = _ErmittleWert <int>( datensatz, "bkop_key_lief" ),
                           bkop_bestellt = _ErmittleWert <DateTime>( datensatz, "bkop_bestellt" ),
                           bkop_gedruckt = _ErmittleWert <DateTime?>( datensatz, "bkop_gedruckt" ),
                           bkop_statusbest = _ErmittleWert <byte>( datensatz, "bkop_statusbest" ),
                           bkop_statuswe = _ErmittleWert <byte>( datensatz, "bkop_statuswe" ),
                           bkop_auftrag_lief = _ErmittleWert <string>( datensatz, "bkop_auftrag_lief" ),
                           bkop_beig = _ErmittleWert <string>( datensatz, "bkop_beig" ),
                           beig_bez = _ErmittleWert <string>( datensatz, "beig_bez" ),
                           sais_saison = _ErmittleWert <byte>( datensatz, "sais_saison" ),
                           sais_bez = _ErmittleWert <string>( datensatz, "sais_bez" ),
                           lief_lief = _ErmittleWert <decimal>( datensatz, "lief_lief" ),
                           lief_kurz = _ErmittleWert <string>( datensatz, "lief_kurz" ),
                           bkop_memo = _ErmittleWert <string>( datensatz, "bkop_memo" ),
                           menge = _ErmittleWert <decimal>( datensatz, "menge" ),
                           ek_brutto = _ErmittleWert <decimal>( datensatz, "ek_brutto" ),
                           ek_netto = _ErmittleWert <decimal>( datensatz, "ek_netto" ),
                           vk_wert = _ErmittleWert <decimal>( datensatz, "vk_wert" ),
                           mengeOffen = _ErmittleWert <decimal>( datensatz, "mengeOffen" ),
                           art = _ErmittleWert <int>( datensatz, "art" ),
                           lief_edem_empf = _ErmittleWert <decimal?>( datensatz, "lief_edem_empf" ),
                           lief_edem_abse = _ErmittleWert <decimal?>( datensatz, "lief_edem_abse" ),
                           gesendet = _ErmittleWert <DateTime?>( datensatz, "gesendet" ),
                           liefertermin1 = _ErmittleWert <DateTime>( datensatz, "liefertermin1" ),
                           liefertermin2 = _ErmittleWert <DateTime>( datensatz, "liefertermin2" ),
                           anFiliale1 = _ErmittleWert <decimal>( datensatz, "anFiliale1" ),
                           anFiliale2 = _ErmittleWert <decimal>( datensatz, "anFiliale2" )
                       };
        }

        #endregion

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Collects the distinct agru/aaus pairs of each qualifying order. The status and date
            // criteria sit in the ON clause of the inner bkop join, where they filter just as
            // WHERE would.
            _SqlTempBpar = @"
SELECT DISTINCT bpar_bestnr, bpar_key_agru, bpar_key_aaus 
       INTO #temp_bpar 
  FROM dbo.bpar 
  JOIN dbo.bkop 
    ON bpar_bestnr    = bkop_bestnr
   AND bkop_mandant   = @Mandant
  <<BkopStatus>>
  <<DatumKrit>>
";

            // Latest send time per order number among dbo.edex rows that have one; orders never
            // sent get a NULL gesendet through the later LEFT JOIN.
            _SqlTempEdex = @"
SELECT edex_bestnr AS BestNr , max(edex_gesendet) AS gesendet  
       INTO #temp_edex
  FROM dbo.edex  
 WHERE edex_mandant = @Mandant
   AND edex_gesendet IS NOT NULL
   GROUP by edex_bestnr
";

            // Produces one row per order. Art counts the order's pairs in #temp_bpar, and
            // MengeOffen treats a NULL received quantity as 0. Liefertermin2 is the next delivery
            // time after the earliest, so times 3, 3 and 7 give 3 and 7, and it is NULL when all
            // times are equal. AnFiliale1 and AnFiliale2 are the lowest and highest fili_fili.
            // bkop_memo is converted identically in SELECT and GROUP BY so that the two
            // expressions match. HAVING drops orders whose total quantity is not above 0.
            _SqlHoleAuftraege = @"
SELECT bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_bestellt, bkop_gedruckt,
	   bkop_statusbest, bkop_statusWE, bkop_auftrag_lief, 
	   bkop_beig, beig_bez, sais_saison, sais_bez, lief_lief, lief_kurz,
 	   bkop_memo = CONVERT( VARCHAR(300),bkop_memo),
	   Menge = SUM(bpag_menge), 
	   Ek_brutto  = ROUND(SUM(bpag_menge * bpag_ek_brutto), 2),
	   EK_Netto   = ROUND(SUM(bpag_menge*bpag_ek),2), 
   	   VK_Wert    = ROUND(SUM(bpag_menge * bpag_vk_soll_brutto),2),
	   MengeOffen = SUM(bpag_menge - ISNULL(bpag_eing_menge, 0)),
	   Art = (SELECT COUNT(bpar_key_agru) 
	   		    FROM #temp_bpar 
	   		   WHERE bpar_bestnr = bkop_bestnr),
	   lief_edem_empf, lief_edem_abse, gesendet,
	   Liefertermin1 = (SELECT MIN(bpag_liefzeit) FROM dbo.bpag WHERE bpag_mandant = bkop_mandant AND bpag_bestnr = bkop_bestnr),
	   Liefertermin2 = (SELECT MIN(bpag_liefzeit) FROM dbo.bpag 
                         WHERE bpag_mandant = bkop_mandant AND bpag_bestnr = bkop_bestnr 
                           AND bpag_liefzeit > (SELECT MIN(bpag_liefzeit) FROM dbo.bpag WHERE bpag_mandant = bkop_mandant AND bpag_bestnr = bkop_bestnr)),
	   AnFiliale1 = MIN(fili_fili),
	   AnFiliale2 = MAX(fili_fili)
  FROM dbo.bkop
  JOIN dbo.lief ON lief_mandant = @Mandant AND lief_key_lief = bkop_key_lief
  JOIN dbo.bpag ON bpag_mandant = @Mandant AND bpag_bestnr   = bkop_bestnr
  JOIN dbo.fili ON fili_mandant = @Mandant AND fili_key_fili = bpag_key_fili
  <<LiefArtNrJoin>>
  LEFT OUTER JOIN #temp_edex ON BestNr = bkop_bestnr
  LEFT JOIN dbo.beig ON beig_mandant = @Mandant AND beig_eigenschaft = bkop_beig
  LEFT JOIN dbo.sais ON sais_mandant = @Mandant AND sais_key_saison  = bkop_key_saison
 WHERE bkop_mandant    = @Mandant 
  <<BkopStatus>>
  <<DatumKrit>>
  <<PlatzhalterWhere>>
GROUP BY bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_bestellt, bkop_gedruckt,
		 bkop_statusbest, bkop_statusWE, bkop_auftrag_lief, 
		 bkop_beig, beig_bez, sais_saison, sais_bez, lief_lief, lief_kurz,
		 lief_edem_empf, lief_edem_abse, gesendet, CONVERT(VARCHAR(300),bkop_memo)
HAVING SUM(bpag_menge) > 0
ORDER BY bkop_Auftragsnr
";

            // Drops both temporary tables at the end of the same text that created them.
            _SqlLoescheTempTab = @"
DROP TABLE #temp_bpar
DROP TABLE #temp_edex
";
        }

        /// <summary>
        /// Only the mandant must be positive.
        /// </summary>
        protected override void _PruefeSchluesselFelder( Order element )
        {
            if ( element.Mandant <= 0 )
            {
                throw new ArgumentException( );
            }
        }
    }
}
