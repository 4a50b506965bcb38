/*
 * Aggregates booking quantities from the bkor table into per-day or per-month totals for one key
 * agru and a date range. Two SQL texts are prepared when the base asks for additional statements.
 * The two public methods share one parameter list and differ only in the statement they pass to
 * _FuehreSqlStatementAus. Each result row becomes a KennzahlenWerteZeitraum through
 * ErzeugeDatenObjektAus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class KennzahlenWerteZeitraumMapper : DatenMapper<KennzahlenWerteZeitraum>, IKennzahlenWerteZeitraumMapper
    {
        /// <summary>
        /// These two texts are filled in _DefiniereZusaetzlicheSqlStatements and used by the two
        /// public query methods.
        /// </summary>
        private string _SqlSelectKennzahlwerteFuerTagenOderWochen;
        private string _SqlSelectKennzahlwerteFuerMonaten;

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Groups by calendar day and also outputs the ISO week of that day; since the week
            // follows from the date, adding it to the grouping does not split any day. vk sums
            // booking types 9 and 16 with the sign flipped, so a stored quantity of -3 counts as
            // 3. we sums type 4 as stored. The date range is half-open: rows on @BisDatum itself
            // are excluded. A sum with no matching rows is NULL, and NULL <> 0 is not true, so a
            // group survives HAVING only if at least one of the two sums exists and is nonzero.
            // ISNULL then reports a missing sum as 0. NOLOCK reads without shared locks and can
            // see uncommitted rows.
            _SqlSelectKennzahlwerteFuerTagenOderWochen = @"
SELECT YEAR(bkor_budat) AS jahr, MONTH(bkor_budat) AS monat, DAY(bkor_budat) AS tage, DATEPART(ISO_WEEK, bkor_budat) AS woche,
       ISNULL(SUM(CASE WHEN bkor_buchart IN (9,16) THEN -bkor_menge END),0) AS vk, 
       ISNULL(SUM(CASE WHEN bkor_buchart = 4 THEN bkor_menge END), 0) AS we 
  FROM dbo.bkor WITH (NOLOCK)
 WHERE bkor_mandant  = @Mandant
   AND bkor_key_agru = @KeyAgru
   AND bkor_key_aaus = 1
   AND bkor_bestandsart in ('B')
   AND bkor_buchart IN (4, 9, 16) 
   AND bkor_budat >= @VonDatum
   AND bkor_budat < @BisDatum
 GROUP BY YEAR(bkor_budat), MONTH(bkor_budat), DAY(bkor_budat), DATEPART(ISO_WEEK, bkor_budat) 
HAVING SUM(CASE WHEN bkor_buchart IN (9,16) THEN -bkor_menge END) <> 0 OR 
	   SUM(CASE WHEN bkor_buchart = 4 THEN bkor_menge END) <> 0
";

            // Same filters and sums as the daily query, but grouped only by year and month, so no
            // day or week columns are returned.
            _SqlSelectKennzahlwerteFuerMonaten = @"
SELECT YEAR(bkor_budat) jahr, MONTH(bkor_budat) monat, 
      ISNULL(SUM(CASE WHEN bkor_buchart IN (9,16) THEN -bkor_menge END),0) AS vk, 
      ISNULL(SUM(CASE WHEN bkor_buchart = 4 THEN bkor_menge END), 0) AS we 
 FROM dbo.bkor WITH (NOLOCK)
 WHERE bkor_mandant  = @Mandant
  AND bkor_key_agru = @KeyAgru
  AND bkor_key_aaus = 1
  AND bkor_bestandsart in ('B') 
  AND bkor_buchart IN (4, 9, 16)
  AND bkor_budat >= @VonDatum
  AND bkor_budat < @BisDatum
GROUP BY YEAR(bkor_budat), MONTH(bkor_budat)
HAVING SUM(CASE WHEN bkor_buchart IN (9,16) THEN -bkor_menge END) <> 0 OR 
	   SUM(CASE WHEN bkor_buchart = 4 THEN bkor_menge END) <> 0
";
        }

        /// <summary>
        /// Liest die Kennzahlenwerte tageweise bzw. wochenweise innerhalb eines Zeitraums
        /// </summary>
        /// <param name="serverParameter"></param>
        /// <param name="keyAgru"></param>
        /// <param name="vonDatum"></param>
        /// <param name="bisDatum"></param>
        /// <returns></returns>
        public IList<KennzahlenWerteZeitraum> HoleKennzahlWerteFuerTageOderWochen(ServerParameter serverParameter,
            int keyAgru, DateTime vonDatum, DateTime bisDatum)
        {
            // Both public methods bind the same four parameters, so the choice of SQL text alone
            // decides between day and month grouping.
            IDataParameter[] parameterListe = _ErstelleParameterListe(serverParameter, keyAgru, vonDatum, bisDatum);

            return _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlSelectKennzahlwerteFuerTagenOderWochen);
        }

        /// <summary>
        /// Liest die Kennzahlenwerte monatsweise innerhalb eines Zeitraums
        /// </summary>
        /// <param name="serverParameter"></param>
        /// <param name="keyAgru"></param>
        /// <param name="vonDatum"></param>
        /// <param name="bisDatum"></param>
        /// <returns></returns>
        public IList<KennzahlenWerteZeitraum> HoleKennzahlWerteFuerMonate(ServerParameter serverParameter,
            int keyAgru, DateTime vonDatum, DateTime bisDatum)
        {
            IDataParameter[] parameterListe = _ErstelleParameterListe(serverParameter, keyAgru, vonDatum, bisDatum);

            return _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlSelectKennzahlwerteFuerMonaten);
        }

        protected IDataParameter[] _ErstelleParameterListe(ServerParameter serverParameter, int keyAgru,
            DateTime vonDatum, DateTime bisDatum)
        {
            // A bisDatum on the first day after the wanted range covers that range completely,
            // because the SQL compares with < rather than <=.
            IDataParameter[] parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                Abfragen.ErzeugeParameter("@VonDatum", vonDatum),
                Abfragen.ErzeugeParameter("@BisDatum", bisDatum)
            };
            return parameterListe;
        }
        #region nicht zu implementieren


        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        protected override void _PruefeSchluesselFelder(KennzahlenWerteZeitraum element)
        {
            throw new NotImplementedException();
        }

        public override KennzahlenWerteZeitraum ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            KennzahlenWerteZeitraum element = new KennzahlenWerteZeitraum();
            
            // The sums come back as decimal and are cast to int, which drops any fraction toward
            // zero (2.7 becomes 2, -2.7 becomes -2). A value outside the int range raises an
            // OverflowException.
            element.We = (int)_ErmittleWert<decimal>(datensatz, "we");
            element.Vk = (int)_ErmittleWert<decimal>(datensatz, "vk");
            element.Woche = _ErmittleWert<Int32>(datensatz, "woche");
            element.Jahr = _ErmittleWert<Int32>(datensatz, "jahr");
            element.Monat = _ErmittleWert<Int32>(datensatz, "monat");
            element.Tag = _ErmittleWert<Int32>(datensatz, "tage");

            // Rows built here get ElementStatus.Vorhanden, the same status the table mappers set
            // on rows read from the database.
            element.Status = ElementStatus.Vorhanden;
            return element;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(KennzahlenWerteZeitraum element)
        {
            throw new NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(KennzahlenWerteZeitraum element)
        {
            throw new NotImplementedException();
        }

        #endregion
        
    }
}
