/*
 * Hands out SQL texts for key figures computed from dbo.bkor, chosen by a BkorWerte value. All
 * texts are built once in the constructor and stored in private fields. Each text still holds the
 * marker <<PlatzhalterWhere>>, which the caller must replace before running it. The marker follows
 * existing WHERE conditions, so the inserted text has to continue them or be empty.
 */
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class KennzahlenWerteBkorStatementFabrik : IKennzahlenWerteBkorStatementFabrik
    {
        /// <summary>
        /// Set only by _DefiniereSqlStatements and read only by ErmittelStatement.
        /// </summary>
        private string _SqlSelectKennzahlenBestand;
        private string _SqlSelectKennzahlenUmsatz;
        private string _SqlSelectKennzahlenBestandEkLetztesJahr;
        private string _SqlSelectKennzahlenBestandEkVorDemLetztenJahr;
        private string _SqlSelectKennzahlenUmsatzImLetztenJahr;
        private string _SqlSelectKennzahlenLetztesBuchungsdatum;
        private string _SqlSelectKennzahlenRetourenquote;

        public KennzahlenWerteBkorStatementFabrik()
        {
            _DefiniereSqlStatements();
        }

        /// <summary>
        /// Returns the text for the given key figure. Any BkorWerte value without a case here
        /// returns string.Empty.
        /// </summary>
        public string ErmittelStatement(BkorWerte bkorwert)
        {
            string ermittelterStatement = string.Empty;
            BkorWerte bkorWert = bkorwert;
            switch (bkorWert)
            {
                case BkorWerte.Umsatz:
                    ermittelterStatement = this._SqlSelectKennzahlenUmsatz;
                    break;

                case BkorWerte.UmsatzImLetztenJahr:
                    ermittelterStatement = this._SqlSelectKennzahlenUmsatzImLetztenJahr;
                    break;

                case BkorWerte.Bestand:
                    ermittelterStatement = this._SqlSelectKennzahlenBestand;
                    break;

                case BkorWerte.BestandWertEkLetztesJahr:
                    ermittelterStatement = this._SqlSelectKennzahlenBestandEkLetztesJahr;
                    break;

                case BkorWerte.BestandWertEkVorDemLetztenJahr:
                    ermittelterStatement = this._SqlSelectKennzahlenBestandEkVorDemLetztenJahr;
                    break;

                case BkorWerte.LetzterVerkauf:
                // Both values share the query for the latest booking date.
                case BkorWerte.InventurDifferenz:
                    ermittelterStatement = this._SqlSelectKennzahlenLetztesBuchungsdatum;
                    break;

                case BkorWerte.Retourenquote:
                    ermittelterStatement = this._SqlSelectKennzahlenRetourenquote;
                    break;
            }
            return ermittelterStatement;
        }

        private void _DefiniereSqlStatements()
        {
            // Sums quantity and quantity times each price column over the client's rows, giving
            // stock figures.
            this._SqlSelectKennzahlenBestand =
                @"
SELECT SUM(bkor_menge) AS 'Menge',
       SUM(bkor_menge * bkor_ek_brutto) AS 'EkBrutto', 
       SUM(bkor_menge * bkor_ek_netto) AS 'EkNetto', 
       SUM(bkor_menge * bkor_vk_auswert_brutto) AS 'VkAuswertBrutto',
       SUM(bkor_menge * bkor_vk_auswert_netto) AS 'VkAuswertNetto', 
       SUM(bkor_menge * bkor_vk_soll_brutto) AS 'VkSollBrutto',
       SUM(bkor_menge * bkor_vk_soll_netto) AS 'VkSollNetto', 
       SUM(bkor_menge * bkor_vk_akt_brutto) AS 'VkAktBrutto',
       SUM(bkor_menge * bkor_vk_akt_netto) AS 'VkAktNetto', 
       SUM(bkor_menge * bkor_vk_ist_brutto) AS 'VkIstBrutto',
       SUM(bkor_menge * bkor_vk_ist_netto) AS 'VkIstNetto'
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
 <<PlatzhalterWhere>>
 ";

            // Negates bkor_menge, so outgoing bookings count as positive sales. For example, a row
            // with menge -3 and vk_ist_netto 10 adds +30 to VkIstNetto.
            this._SqlSelectKennzahlenUmsatz =
                @"
SELECT SUM((-1)*bkor_menge) AS 'Menge',
       SUM((-1)*bkor_menge * bkor_ek_brutto) AS 'EkBrutto', 
       SUM((-1)*bkor_menge * bkor_ek_netto) AS 'EkNetto', 
       SUM((-1)*bkor_menge * bkor_vk_auswert_brutto) AS 'VkAuswertBrutto',
       SUM((-1)*bkor_menge * bkor_vk_auswert_netto) AS 'VkAuswertNetto', 
       SUM((-1)*bkor_menge * bkor_vk_soll_brutto) AS 'VkSollBrutto',
       SUM((-1)*bkor_menge * bkor_vk_soll_netto) AS 'VkSollNetto', 
       SUM((-1)*bkor_menge * bkor_vk_akt_brutto) AS 'VkAktBrutto',
       SUM((-1)*bkor_menge * bkor_vk_akt_netto) AS 'VkAktNetto', 
       SUM((-1)*bkor_menge * bkor_vk_ist_brutto) AS 'VkIstBrutto',
       SUM((-1)*bkor_menge * bkor_vk_ist_netto) AS 'VkIstNetto'
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
 <<PlatzhalterWhere>>
 ";

            // Only the sales window is counted: from one year before tomorrow's midnight
            // (inclusive) up to tomorrow's midnight (exclusive). This counts all of today and the
            // same calendar span of the past year.
            this._SqlSelectKennzahlenUmsatzImLetztenJahr =
                @"
SELECT SUM((-1)*bkor_menge * bkor_ek_netto) AS 'EkNetto', 
       SUM((-1)*bkor_menge * bkor_vk_ist_netto) AS 'VkIstNetto'
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
   AND bkor_budat >= DATEADD(YEAR, -1, DATEADD(DAY,1, CONVERT(DATETIME,(CONVERT(DATE,GETDATE()))))) 
   AND bkor_budat < DATEADD(DAY,1,CONVERT(DATETIME,(CONVERT(DATE,GETDATE()))))
 <<PlatzhalterWhere>>
 ";

            // Covers the rows booked before that one-year window, weighting each by a full 365
            // days.
            this._SqlSelectKennzahlenBestandEkVorDemLetztenJahr =
                @"
SELECT SUM(365 * bkor_menge * bkor_ek_netto) AS 'BtEkWert'
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
   AND bkor_budat < DATEADD(YEAR, -1, DATEADD(DAY,1, CONVERT(DATETIME,(CONVERT(DATE,GETDATE())))))
 <<PlatzhalterWhere>>
 ";

            // Weights each row in the window by the days from its booking date to now, plus one
            // day for incoming quantities. For example, a row booked 10 days ago with menge 2 and
            // ek_netto 5 gives (10 + 1) * 2 * 5 = 110.
            this._SqlSelectKennzahlenBestandEkLetztesJahr =
                @"
SELECT SUM((DATEDIFF(DAY, bkor_budat, GETDATE()) + (CASE WHEN bkor_menge > 0 THEN 1 ELSE 0 END))* bkor_menge * bkor_ek_netto) AS 'BtEkWert'
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
   AND bkor_budat >= DATEADD(YEAR, -1, DATEADD(DAY,1, CONVERT(DATETIME,(CONVERT(DATE,GETDATE()))))) 
   AND bkor_budat < DATEADD(DAY,1,CONVERT(DATETIME,(CONVERT(DATE,GETDATE()))))
 <<PlatzhalterWhere>>
 ";

            // MAX over no matching rows yields a single NULL.
            this._SqlSelectKennzahlenLetztesBuchungsdatum =
                @"
SELECT MAX(bkor_budat) AS LetztesBuchungsdatum
 FROM dbo.bkor
 WHERE bkor_mandant = @Mandant 
 <<PlatzhalterWhere>>
 ";
            // Has no @Mandant filter. Branches are matched to each row's own client and limited to
            // fili_onlinefiliale = 1, and rows are grouped by booking type, giving one row for
            // each of the two listed types. The marker sits before GROUP BY, so it must expand to
            // extra conditions only.
            this._SqlSelectKennzahlenRetourenquote =
            @"
SELECT bkor_buchart AS Buchart, SUM(bkor_menge) AS VerkaufBzwRetourenMenge
FROM dbo.bkor WITH (NOLOCK)
 WHERE bkor_buchart IN (9, 16)
   AND bkor_key_fili IN (SELECT fili_key_fili FROM dbo.fili WITH (NOLOCK) WHERE fili_mandant = bkor_mandant AND fili_onlinefiliale = 1) 
<<PlatzhalterWhere>>
   GROUP BY bkor_buchart
 ";
        }
    }
}
