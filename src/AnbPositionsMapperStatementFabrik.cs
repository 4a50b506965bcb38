/*
 * Assembles one multi-statement T-SQL batch that gathers order positions into a per-call scratch
 * table and then reads them back with article, supplier, season and customer-order details. The
 * constructor fills private template strings once through _DefiniereSqlStatements. Each call to
 * either public Hole method then joins a fixed first block, up to three optional insert blocks
 * chosen by the statement type, the final read and the drop. It then swaps <<TempTab>> for a
 * freshly generated table name. Every other << >> token stays in the returned text.
 */
using System;

namespace ElvoNex.Datenzugriff
{
    public class AnbPositionsMapperStatementFabrik : IAnbPositionsMapperStatementFabrik
    {
        #region Felder

        /// <summary>
        /// The placeholder constants are passed into _DefiniereSqlStatements, which puts them into
        /// the customer-orders subquery as address table and name expressions.
        /// </summary>
        private const string _PlatzhalterTabelleAdre = "adre";
        /// <summary>
        /// Each placeholder wraps its column in ISNULL(..., ''), so a missing name part becomes an
        /// empty string and does not turn the whole customer name NULL; the LTRIM/RTRIM in the
        /// subquery then removes the joining blank, e.g. name1 'A' with name2 NULL yields 'A'.
        /// </summary>
        private const string _PlatzhalterAdreName1 = "ISNULL(adre_name1, '')";
        private const string _PlatzhalterAdreName2 = "ISNULL(adre_name2, '')";
        private const string _PlatzhalterFirma = "ISNULL(adre_firma, '')";
        private const string _PlatzhalterFirma2 = "ISNULL(adre_firma2, '')";
        
        #endregion

        #region Abgeleitete Felder

        /// <summary>
        /// Template strings set by _DefiniereSqlStatements. They still hold &lt;&lt;TempTab&gt;&gt;
        /// and other &lt;&lt; &gt;&gt; tokens and are only read and concatenated per call, so the
        /// same instance can build any number of statements from them.
        /// </summary>
        private string _SqlHoleAlleAnbPositionenMitWareneingang;
        private string _SqlHoleAlleAnbPositionenMitOffenenDispos;
        private string _SqlHoleAlleAnbPositionenOhneArtikel;
        private string _SqlHoleAlleAnbPositionenMitArtikel;
        private string _SqlHoleAlleDesAdvArtikelOhneDispo;
        /// <summary>
        /// Begins with the ORDER BY of the final SELECT and ends by dropping the scratch table, so
        /// it has to be appended directly after _SqlHoleAlleAnbPositionenOhneArtikel.
        /// </summary>
        private string _SqlLoescheTempTab;
        /// <summary>
        /// Holds the scratch table name of the most recent call only; every call overwrites it
        /// before the replace.
        /// </summary>
        private string _NameTempTab;

        #endregion

        #region Felder von der ANbPositionsMapperStatementFabrikMock implementiert

        /// <summary>
        /// Set by _DefiniereSqlStatements but public and settable, so the fragments can be swapped
        /// after construction. Their names match tokens left in the templates
        /// (&lt;&lt;DadpWpagJoin&gt;&gt;, &lt;&lt;TempDadpJoin&gt;&gt;,
        /// &lt;&lt;TempAttrJoin&gt;&gt;, &lt;&lt;TempAttrJoinFuerAnzeige&gt;&gt;,
        /// &lt;&lt;VedesLieferantenAnr&gt;&gt;), which this class never replaces itself.
        /// </summary>
        public string DadpWpagJoin { get; set; }
        public string DesAdvDadpWpagJoin { get; set; }
        /// <summary>
        /// The &lt;&lt;TmpDadp&gt;&gt; token in the first template sits between CREATE TABLE and
        /// the first INSERT, a point where text creating #TmpDadp runs before any insert that joins
        /// against it.
        /// </summary>
        public string TempDadp { get; set; }
        public string TempDadpJoin { get; set; }
        public string TempAttrJoin { get; set; }
        public string TempAttrJoinFuerAnzeige { get; set; }
        public string VedesLieferantenAnr { get; set; }
        #endregion

        #region Methoden
        /// <summary>
        /// Setzt den "Guid"-Teil des Namens der temporären Tabelle.
        /// </summary>
        /// <remarks>Der lambda ist in einem Feld anstatt in einer Methode
        /// gelagert damit Unittest solche Felder beschreiben können. In produktivcode gibt
        /// es keinen Grund diesen Wert manuel zu ändern.</remarks>
        internal Func<Guid> _Guid = () => Guid.NewGuid();

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="AnbPositionsMapperStatementFabrik"/>.
        /// </summary>
        public AnbPositionsMapperStatementFabrik()
        {
            // Passes the ISNULL-wrapped constants and the plain address table name, so the
            // customer-orders subquery is fixed once at construction.
            _DefiniereSqlStatements(_PlatzhalterAdreName1, 
                                    _PlatzhalterAdreName2, 
                                    _PlatzhalterFirma, 
                                    _PlatzhalterFirma2, 
                                    _PlatzhalterTabelleAdre);
        }

        /// <summary>
        /// Holt das SQL-Statement für die AnbPositionsMapper.
        /// </summary>
        /// <param name="typ">Typ.</param>
        /// <returns>SQL-Statement.</returns>
        public string HoleAnbPositionenStatementFuer(AnbPositionsMapperStatementTyp typ)
        {
            // Passing true also allows the DesAdv block for articles without a dispo, still
            // subject to the type check in _ErmittleSqlHoleAlleDesAdvArtikelOhneDispo.
            return _HoleAnbPositionenStatementFuer(typ, true);
        }


        /// <summary>
        /// Holt das SQL-Statement für die AnbPositionsMapper.
        /// </summary>
        /// <param name="typ">Typ.</param>
        /// <returns>SQL-Statement.</returns>
        public string HoleAnbPositionenStatementMitDisposaisonFuer(AnbPositionsMapperStatementTyp typ)
        {
            // Passing false leaves out the DesAdv block for every type; the other blocks are
            // chosen exactly as in HoleAnbPositionenStatementFuer.
            return _HoleAnbPositionenStatementFuer(typ, false);
        }

        /// <summary>
        /// Builds the batch in a fixed order: receipt block with CREATE TABLE, open dispos, DesAdv
        /// rows, article rows, final read, drop. Every INSERT needs the table, and the ORDER BY in
        /// the last piece belongs to the final SELECT. Example: type AlleAnbPositionenOhneAuftrag
        /// with the flag true yields only the receipt block, the final read and the drop, because
        /// both optional helpers return an empty string for that type.
        /// </summary>
        private string _HoleAnbPositionenStatementFuer(AnbPositionsMapperStatementTyp typ, bool desAdvArtikelOhneDispo)
        {
            // Always first because it creates the scratch table; its rows carry Auftrag 1.
            string sql = _SqlHoleAlleAnbPositionenMitWareneingang;
            // Adds the Auftrag 2 rows unless the type excludes them; an empty string leaves sql
            // unchanged.
            sql = sql + _ErmittleSqlHoleAlleAnbPositionenMitOffenenDispos(typ);
            if (desAdvArtikelOhneDispo)
            {
                sql = sql + _ErmittleSqlHoleAlleDesAdvArtikelOhneDispo(typ);
            }
            // Only this type adds the article rows, which the template caps with TOP 400.
            if (typ == AnbPositionsMapperStatementTyp.AlleAnbPositionenMitArtikel)
            {
                sql = sql + _SqlHoleAlleAnbPositionenMitArtikel;
            }
            // The final SELECT reads the scratch table, so it must follow every INSERT block.
            sql = sql + _SqlHoleAlleAnbPositionenOhneArtikel;
            // Appended right after the final SELECT because it starts with that SELECT's ORDER BY
            // and then drops the table.
            sql = sql + _SqlLoescheTempTab;

            // Each call draws a new name from _Guid. Separate calls therefore name different
            // tables as long as _Guid returns different values. The square brackets make the
            // hyphens of the default Guid text legal in the identifier.
            _NameTempTab = "[dbo].[__Auftragsbearbeitung" + _Guid() + "]";

            // Replaces every <<TempTab>> occurrence, including those in the correlated
            // customer-orders subquery; all other << >> tokens are returned as they are.
            return sql.Replace("<<TempTab>>", _NameTempTab);
        }

        private string _ErmittleSqlHoleAlleAnbPositionenMitOffenenDispos(AnbPositionsMapperStatementTyp typ)
        {
            // Only AlleAnbPositionenOhneAuftrag drops the open-dispo block; every other type keeps
            // it.
            if (typ != AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneAuftrag)
            {
                return _SqlHoleAlleAnbPositionenMitOffenenDispos;
            }
            return String.Empty;
        }

        private string _ErmittleSqlHoleAlleDesAdvArtikelOhneDispo(AnbPositionsMapperStatementTyp typ)
        {
            // AlleAnbPositionenOhneAuftrag and AlleAnbPositionenOhneArtikelFuerUpdate both drop
            // the DesAdv block; other types get it, but only when the flag passed to
            // _HoleAnbPositionenStatementFuer is true.
            if (typ != AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneAuftrag && 
                typ != AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneArtikelFuerUpdate)
            {
                return _SqlHoleAlleDesAdvArtikelOhneDispo;
            }
            return String.Empty;
        }
        #endregion

        #region SqlStatements

        protected string _SqlDropTable;
        protected string _SqlCreateTable;

        protected void _DefiniereSqlStatements(string platzhalterAdreName1, string platzhalterAdreName2, string platzhalterFirma, string platzhalterFirma2, string platzhalterTabelleAdre)
        {
            // Creates the scratch table and fills it with received-goods rows. The INSERT lists no
            // columns, so each SELECT into <<TempTab>> must yield values in this CREATE TABLE's
            // column order, whatever its aliases. Prices take BEBW before bpag, the supplier bkop
            // before wkop, and bpar_statuswe defaults to 4 without a bpar row. A BEBW row with
            // NULL or 0 bebw_key_wpag matches every wpag row of its position. Rows need a positive
            // wpag_Menge, a gross price from bpag or BEBW and an undeleted article.
            _SqlHoleAlleAnbPositionenMitWareneingang =
@"
SET FORCEPLAN OFF 

CREATE TABLE <<TempTab>>
(Auftrag					INT,
 mandant					TINYINT,
 bpag_bestnr				INT NULL,
 bpag_lfd_nr				SMALLINT NULL,
 key_agru					INT NULL,
 key_aaus					TINYINT NULL,
 key_fili					INT NULL,
 key_lief					INT NULL,
 bkop_auftragsnr			CHAR(20) NULL,
 bkop_memo					VARCHAR(255) NULL,
 bkop_auftrag_lief			CHAR(80) NULL,
 lieferschein				VARCHAR(35) NULL,
 bpag_liefzeit				SMALLDATETIME NULL,
 eingangsdatum				SMALLDATETIME NULL,
 pos_ref					TINYINT NULL,
 bpag_menge					NUMERIC(5,0) NULL,
 bpag_ek					NUMERIC(11,2) NULL,
 bpag_ek_lief				NUMERIC(11,2) NULL,
 bpag_ek_brutto				NUMERIC(11,2) NULL,
 bpag_ek_kosten				NUMERIC(11,2) NULL,
 bpag_vk_soll_netto			NUMERIC(11,2) NULL,
 bpag_vk_soll_brutto		NUMERIC(11,2) NULL,
 bpar_statuswe				TINYINT NULL,
 bpag_eing_menge			NUMERIC(5,0) NULL,
 bpar_Valuta				INT NULL,
 wkop_Rechn_Nr				VARCHAR(50) NULL,
 bpar_waer					CHAR(4) NULL,
 bpar_kurs					NUMERIC(12,6) NULL,
 KeyPrak					INT NULL,
 wpag_Menge					INT,
 Beig						CHAR(3) NULL,
 wpag_key_wkop				INT NULL,
 wpag_key_wpar				SMALLINT NULL, 
 wpag_key_wpag				INT NULL,
 dadp_menge					INT NULL,
 dadp_we_menge				INT NULL,
 dadp_best_menge            INT NULL,  
 dadp_key_dadk				INT NULL,
 dadp_key_dadp				INT NULL,
 dadp_status				TINYINT NULL,
 dadp_paketnummer			NVARCHAR(35) NULL,
 dadp_lieferscheinnummer	NVARCHAR(50) NULL,
 dadp_referenznummer		NVARCHAR(50) NULL,
 dadp_ean					VARCHAR(50) NULL,
 RechnungsDatum				SMALLDATETIME NULL,
 key_vert					INT NULL,
 bpag_geprueft				SMALLDATETIME NULL,
 wpag_verteilt				BIT NOT NULL,
 vert_bez					VARCHAR(800) NULL,
 bkop_key_saison			SMALLINT NULL,
 bpag_key_akez				INT NULL,
 bkop_key_fili_Lieferort	INT NULL,
 bebw_key_saison_dispo		SMALLINT NULL
 )

<<TmpDadp>>

INSERT INTO <<TempTab>>
SELECT 1 AS Auftrag, 
	   wpag_mandant AS mandant, 
	   wpag_bestnr AS bpag_bestnr, 
	   wpag_lfd_nr AS bpag_lfd_nr, 
	   wpar_key_agru as key_agru, 
	   wpar_key_aaus AS key_aaus, 
	   wpag_key_fili AS key_fili, 
	   ISNULL(bkop_key_lief, wkop_key_lief) AS key_lief,
	   ISNULL(bkop_auftragsnr, '') AS bkop_auftragsnr, CONVERT(VARCHAR(255), bkop_memo) AS bkop_memo, bkop_auftrag_lief, 
	   wkop_lieferschein_lief AS lieferschein, 
       bpag_liefzeit, wkop_Eingangsdatum AS eingangsdatum, 
       wpag_pos_ref AS pos_ref, 
       ISNULL(bpag_menge, 0) AS bpag_menge, 
       ISNULL(bebw_EK_Preis_Netto, bpag_ek) AS bpag_ek, 
       ISNULL(bebw_EK_Preis_Brutto, bpag_ek_lief) AS bpag_ek_lief, 
       ISNULL(bebw_EK_Preis_Brutto, bpag_ek_brutto) AS bpag_ek_brutto, 
       ISNULL(bebw_ek_kosten, bpag_ek_kosten) AS bpag_ek_kosten, 
       ISNULL(bebw_vk_soll_netto, bpag_vk_soll_netto) AS bpag_vk_soll_netto, 
       ISNULL(bebw_vk_soll_brutto, bpag_vk_soll_brutto) AS bpag_vk_soll_brutto, 
       ISNULL(bpar_statuswe, 4) AS bpar_statuswe, 
       ISNULL(bpag_eing_menge, 0) AS bpag_eing_menge, 
	   bpar_Valuta , wkop_Rechn_Nr,  bpar_waer, bpar_kurs, 
       bpag_key_prak AS KeyPrak, wpag_Menge, ISNULL(wkop_beig, bkop_beig) AS Beig, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag,
       dadp_menge, dadp_we_menge, dadp_best_menge, dadp_key_dadk, dadp_key_dadp, dadp_status, dadp_paketnummer, dadp_lieferscheinnummer, dadp_referenznummer, dadp_ean,
       wkop_Rechn_dat AS RechnungsDatum, ISNULL(wpag_key_vert, bpag_key_vert) AS key_vert, bpag_geprueft, wpag_verteilt, ISNULL(vert_bez, '') AS vert_bez,
       bkop_key_saison, ISNULL(wpag_key_akez, bpag_key_akez) AS bpag_key_akez, bkop_key_fili_Lieferort, bebw_key_saison_dispo
  FROM dbo.wpag WITH (NOLOCK)
  LEFT JOIN dbo.wkop WITH (NOLOCK) ON wkop_mandant = wpag_mandant 
                                  AND wkop_key_wkop = wpag_key_wkop
  LEFT JOIN dbo.wpar WITH (NOLOCK) ON wpar_mandant = wpag_mandant 
                                  AND wpar_key_wkop = wpag_key_wkop 
                                  AND wpar_key_wpar = wpag_key_wpar
  LEFT JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = wpag_mandant 
                                  AND agru_key_agru = wpar_key_agru
  LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = wpag_mandant 
                                  AND aaus_key_agru = wpar_key_agru 
                                  AND aaus_key_aaus = wpar_key_aaus
  <<TempAttrJoin>>
  LEFT JOIN dbo.bpag WITH (NOLOCK) ON wpag_mandant = bpag_mandant 
                                  AND wpag_pos_ref = bpag_pos_ref 
                                  AND wpag_key_fili = bpag_key_fili
                                  AND wpag_bestnr = bpag_bestnr
                                  AND wpag_lfd_nr = bpag_lfd_nr
  LEFT JOIN dbo.bpar WITH (NOLOCK) ON bpar_mandant = wpag_mandant
                                  AND bpar_bestnr = wpag_bestnr 
                                  AND bpar_lfd_nr = wpag_lfd_nr 
                                  AND bpar_key_agru = wpar_key_agru 
                                  AND bpar_key_aaus = wpar_key_aaus
  LEFT JOIN dbo.bkop WITH (NOLOCK) ON bkop_mandant = wpag_mandant 
                                  AND bkop_bestnr = wpag_bestnr
  LEFT JOIN dbo.dadp WITH (NOLOCK) ON dadp_mandant = wpag_mandant 
                                  AND dadp_key_agru = wpar_key_agru
                                  AND dadp_key_aaus = wpar_key_aaus
                                  AND dadp_pos_ref = wpag_pos_ref
                                  AND dadp_key_wkop = wpag_key_wkop
                                  AND dadp_key_wpar = wpag_key_wpar
                                  AND dadp_key_wpag = wpag_key_wpag
  <<DadpWpagJoin>>
  LEFT JOIN dbo.BEBW WITH (NOLOCK) ON bebw_mandant = wpag_mandant
                                  AND bebw_key_wkop = wpag_key_wkop 
                                  AND bebw_key_agru = wpar_key_agru
			                      AND bebw_key_aaus = wpar_key_aaus 
			                      AND bebw_pos_ref = wpag_pos_ref 
			                      AND bebw_key_fili = wpag_key_fili
                                  AND (bebw_key_wpag = wpag_key_wpag OR ISNULL(bebw_key_wpag, 0) = 0)
  LEFT JOIN dbo.vert WITH (NOLOCK) ON vert_mandant = wpag_mandant
                                  AND vert_key_vert = ISNULL(wpag_key_vert, bpag_key_vert)
  <<TempDadpJoin>>
WHERE wpag_Menge IS NOT NULL 
  AND wpag_Menge > 0
  AND ISNULL(bpag_ek_brutto, bebw_EK_Preis_Brutto) IS NOT NULL
  AND agru_deldat IS NULL
<<filterWe>>
<<AnbFilterWareneingang>>
";

            // Adds open order positions as Auftrag 2, with receipt-only columns set to empty, 0 or
            // NULL. A row qualifies if it is still open by quantity or has a dispo with status up
            // to 6. The dadp join carries the same bound, so dadp columns are NULL when no such
            // dispo exists. Example: bpag_menge 10 with bpag_eing_menge NULL gives 10 - 0 = 10,
            // not 0, so the row stays if bpag_statuswe is at most 3; with bpag_eing_menge 10 it
            // stays only through a qualifying dispo.
            _SqlHoleAlleAnbPositionenMitOffenenDispos = @"
INSERT INTO <<TempTab>>
SELECT 2 AS Auftrag, bpag_mandant AS mandant, bpag_bestnr, bpag_lfd_nr, 
	   bpag_key_agru AS key_agru, bpag_key_aaus AS key_aaus, bpag_key_fili AS key_fili,
	   bkop_key_lief AS key_lief,
	   bkop_auftragsnr, CONVERT(VARCHAR(255), bkop_memo) AS bkop_memo, 
	   bkop_auftrag_lief, '' AS lieferschein, 
       bpag_liefzeit, null AS eingangsdatum, 
	   bpag_pos_ref as pos_ref, 
	   bpag_menge, 
       bpag_ek, 
	   bpag_ek_lief, 
	   bpag_ek_brutto, 
	   bpag_ek_kosten, 
	   bpag_vk_soll_netto, 
	   bpag_vk_soll_brutto, 
	   bpar_statuswe, 
       bpag_eing_menge, 
	   bpar_Valuta , '' AS wkop_Rechn_Nr, bpar_waer, bpar_kurs, 
       bpag_key_prak AS KeyPrak, 0 AS wpag_Menge, bkop_beig AS Beig, NULL AS wpag_key_wkop, NULL AS wpag_key_wpar, NULL AS wpag_key_wpag,
       dadp_menge, dadp_we_menge, dadp_best_menge, dadp_key_dadk, dadp_key_dadp, dadp_status, dadp_paketnummer, dadp_lieferscheinnummer, dadp_referenznummer, dadp_ean,
       NULL AS RechnungsDatum, bpag_key_vert AS key_vert, bpag_geprueft, 0 AS wpag_verteilt, ISNULL(vert_bez, '') AS vert_bez,
       bkop_key_saison, bpag_key_akez, bkop_key_fili_Lieferort, NULL AS bebw_key_saison_dispo
  FROM dbo.bpag WITH (NOLOCK)
  LEFT JOIN dbo.bpar WITH (NOLOCK) ON bpar_mandant = bpag_mandant 
                                  AND bpag_bestnr = bpar_bestnr 
                                  AND bpag_lfd_nr = bpar_lfd_nr 
                                  AND bpar_key_agru = bpag_key_agru 
                                  AND bpar_key_aaus = bpag_key_aaus
  LEFT JOIN dbo.bkop WITH (NOLOCK) ON bkop_mandant = bpag_mandant 
                                  AND bkop_bestnr = bpag_bestnr
  LEFT JOIN dbo.dadp WITH (NOLOCK) ON dadp_mandant = bpag_mandant 
                                  AND dadp_bestnr = bpag_bestnr
                                  AND dadp_best_lfd_nr = bpag_lfd_nr
                                  AND dadp_best_key_fili = bpag_key_fili
                                  AND dadp_key_agru = bpag_key_agru
                                  AND dadp_key_aaus = bpag_key_aaus
                                  AND dadp_pos_ref = bpag_pos_ref
                                  AND dadp_status <= 6
  LEFT JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = bpag_mandant 
                                  AND agru_key_agru = bpag_key_agru
  LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = bpag_mandant 
                                  AND aaus_key_agru = bpag_key_agru 
                                  AND aaus_key_aaus = bpag_key_aaus
  <<TempAttrJoin>>
  LEFT JOIN dbo.vert WITH (NOLOCK) ON vert_mandant = bpag_mandant
                                  AND vert_key_vert = bpag_key_vert
  <<TempDadpJoin>>
WHERE ((bpag_statuswe <= 3 AND bpag_menge > 0 AND bpag_menge - ISNULL(bpag_eing_menge, 0) <> 0)
    OR (dadp_status <= 6))
  AND agru_deldat IS NULL
<<filterDispo>>
<<AnbFilterOffenenDispos>>
";

            // Adds DesAdv positions as Auftrag 0 that have a header (dadp_key_dadk > 0), no
            // receipt (dadp_key_wkop IS NULL) and an incomplete order link (any of bestnr, lfd_nr
            // or fili NULL). Purchase prices come from the arek row with the latest arek_ab not
            // after GETDATE(), and of those the lowest arek_pos_ref. The arvk row for branch 0 is
            // joined on that same date and pos_ref, so sale prices are NULL when no such arvk row
            // exists.
            _SqlHoleAlleDesAdvArtikelOhneDispo = @"
INSERT INTO <<TempTab>>
SELECT 0 AS Auftrag, 
	   dadp_mandant AS mandant,
	   NULL AS bpag_bestnr, 
	   NULL AS bpag_lfd_nr, 
       dadp_key_agru AS key_agru, 
	   dadp_key_aaus AS key_aaus, 
	   dadk_key_fili as key_fili,
	   dadk_key_lief AS key_lief,
	   '' AS bkop_auftragsnr, '' AS bkop_memo, '' AS bkop_auftrag_lief, 
	   '' AS lieferschein, 
       dadk_lieferdatum AS bpag_liefzeit, 
       NULL AS eingangsdatum, 
	   dadp_pos_ref AS pos_ref, 
	   0 AS bpag_menge, 
       e1.arek_netto   AS bpag_ek, 
	   e1.arek_ek_lief AS bpag_ek_lief, 
	   e1.arek_brutto  AS bpag_ek_brutto, 
	   e1.arek_Kosten  AS bpag_ek_kosten, 
	   v1.arvk_vk_soll AS bpag_vk_soll_netto, 
	   v1.arvk_vk_soll AS bpag_vk_soll_brutto, 
	   NULL AS bpar_statuswe, 
       0 AS bpag_eing_menge, 
	   0 AS bpar_Valuta, '' AS wkop_Rechn_Nr, e1.arek_ek_waer as bpar_waer, e1.arek_kurs AS bpar_kurs,
       e1.arek_key_prak AS KeyPrak, 0 AS wpag_Menge, '' AS Beig, NULL AS wpag_key_wkop, NULL AS wpag_key_wpar, NULL AS wpag_key_wpag,
       dadp_menge, dadp_we_menge, dadp_best_menge, dadp_key_dadk, dadp_key_dadp, dadp_status, dadp_paketnummer, dadp_lieferscheinnummer, dadp_referenznummer, dadp_ean,
       NULL AS RechnungsDatum, NULL AS key_vert, NULL AS bpag_geprueft, 0 AS wpag_verteilt, '' AS vert_bez,
       NULL AS bkop_key_saison, 0 AS bpag_key_akez, NULL AS bkop_key_fili_Lieferort, NULL AS bebw_key_saison_dispo
  FROM dbo.dadp WITH (NOLOCK)
  LEFT JOIN dbo.dadk WITH (NOLOCK)
    ON dadk_mandant = dadp_mandant
    AND dadk_key_dadk = dadp_key_dadk
  LEFT JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = dadp_mandant 
                                  AND agru_key_agru = dadp_key_agru
  LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = dadp_mandant 
                                  AND aaus_key_agru = dadp_key_agru 
                                  AND aaus_key_aaus = dadp_key_aaus  
  <<TempAttrJoin>>
  LEFT JOIN dbo.arek e1 WITH (NOLOCK) ON e1.arek_mandant = dadp_mandant 
                                     AND e1.arek_key_agru = dadp_key_agru
                                     AND e1.arek_key_aaus = dadp_key_aaus
			                         AND e1.arek_ab = (SELECT MAX(e3.arek_ab)
                                                       FROM dbo.arek e3 WITH (NOLOCK)
                                                       WHERE e3.arek_mandant = e1.arek_mandant
                                                         AND e3.arek_key_agru = e1.arek_key_agru
			             		                		    AND e3.arek_key_aaus = e1.arek_key_aaus
			            		                			AND e3.arek_ab <= GETDATE())
			                         AND e1.arek_pos_ref = (SELECT MIN(e2.arek_pos_ref) 
			 		                                       FROM dbo.arek e2 WITH (NOLOCK)
			                                                   WHERE e2.arek_mandant = e1.arek_mandant
							 			                         	 AND e2.arek_key_agru = e1.arek_key_agru
							 			                             AND e2.arek_key_aaus = e1.arek_key_aaus
							 						             	 AND e2.arek_ab = e1.arek_ab)
 LEFT JOIN dbo.arvk v1 WITH (NOLOCK) ON v1.arvk_mandant = dadp_mandant 
                                    AND v1.arvk_key_agru = dadp_key_agru
                                    AND v1.arvk_key_aaus = dadp_key_aaus
                                    AND v1.arvk_key_fili = 0 
			                        AND v1.arvk_ab = e1.arek_ab
			                        AND v1.arvk_pos_ref = e1.arek_pos_ref
WHERE dadp_key_dadk > 0 AND dadp_key_wkop IS NULL
                        AND (dadp_bestnr IS NULL OR dadp_best_lfd_nr IS NULL OR dadp_best_key_fili IS NULL)
                        AND agru_deldat IS NULL
<<filterDesAdv>>
";

            // Adds up to 400 undeleted articles with agru_key_agru > 0 as Auftrag 0, one row per
            // joined aaus variant, with branch 0 and the manufacturer as supplier. Prices use the
            // same latest-date, lowest-pos_ref arek pick as the DesAdv block. Aliases such as
            // keyLief differ from the table's column names, which does not matter because the
            // INSERT is positional.
            _SqlHoleAlleAnbPositionenMitArtikel =
@"
INSERT INTO <<TempTab>>
SELECT TOP 400 
       0 AS Auftrag,
       agru_mandant AS mandant,
       NULL AS bpag_bestnr, 
	   NULL AS bpag_lfd_nr, 
	   agru_key_agru, 
	   aaus_key_aaus, 
	   fili_key_fili AS key_fili,
	   lief_key_lief AS keyLief, 
	   '' AS bkop_auftragsnr, 
       '' AS bkop_memo, 
	   '' AS bkop_auftrag_lief, 
       '' AS lieferschein, 
       NULL AS bpag_liefzeit, 
	   NULL AS eingangsdatum, 
	   v1.arvk_pos_ref AS pos_ref,
	   0 AS bpag_menge, 
       e1.arek_netto AS bpag_ek, 
	   e1.arek_ek_lief AS bpag_ek_lief, 
	   e1.arek_brutto AS bpag_ek_brutto, 
	   e1.arek_Kosten AS bpag_ek_kosten, 
	   v1.arvk_vk_soll AS bpag_vk_soll_netto, 
	   v1.arvk_vk_soll AS bpag_vk_soll_brutto, 
       NULL AS bpar_statuswe, 
	   0 AS bpag_eing_menge, 
	   0 AS bpar_Valuta, 
	   '' AS wkop_Rechn_Nr, 
	   e1.arek_ek_waer, 
	   e1.arek_kurs,
       arek_key_prak AS KeyPrak, 
	   0 AS wpag_Menge, 
	   '' AS Beig, 
	   NULL AS wpag_key_wkop, 
	   NULL AS wpag_key_wpar, 
	   NULL AS wpag_key_wpag,
       0 AS dadp_menge, 
	   0 AS dadp_we_menge, 
       0 AS dadp_best_menge,
	   NULL AS dadp_key_dadk, 
	   NULL AS dadp_key_dadp, 
	   NULL AS dadp_status, 
       '' AS dadp_paketnummer, 
	   '' AS dadp_lieferscheinnummer, 
	   '' AS dadp_referenznummer,
	   '' AS dadp_ean, 
       NULL AS RechnungsDatum, 
	   NULL AS key_vert, 
	   NULL AS bpag_geprueft, 
	   0 AS wpag_verteilt, 
	   '' AS vert_bez,
	   NULL AS bkop_key_saison,
	   0 AS bpag_key_akez, 
	   NULL AS bkop_key_fili_Lieferort, 
       NULL AS bebw_key_saison_dispo
  FROM dbo.agru WITH (NOLOCK)
  LEFT JOIN dbo.aaus ON aaus_mandant = agru_mandant 
                     AND aaus_key_agru = agru_key_agru 
<<TempAttrJoin>>
  LEFT JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = agru_mandant 
                                  AND fili_key_fili = 0
  LEFT JOIN dbo.lief WITH (NOLOCK) ON lief_mandant = agru_mandant 
                                  AND lief_key_lief = agru_key_herst
  LEFT JOIN dbo.farb WITH (NOLOCK) ON farb_mandant = agru_mandant 
                                  AND farb_farbe = aaus_farbe
  LEFT JOIN dbo.arek e1 WITH (NOLOCK) ON e1.arek_mandant = aaus_mandant 
                                     AND e1.arek_key_agru = aaus_key_agru
                                     AND e1.arek_key_aaus = aaus_key_aaus
						             AND e1.arek_ab = (SELECT MAX(e3.arek_ab)
                                                       FROM dbo.arek e3 WITH (NOLOCK)
                                                       WHERE e1.arek_mandant = e3.arek_mandant
                                                         AND e1.arek_key_agru = e3.arek_key_agru
														 	AND e1.arek_key_aaus = e3.arek_key_aaus
															AND e3.arek_ab <= GETDATE())
						             AND e1.arek_pos_ref = (SELECT MIN(e2.arek_pos_ref) 
						 				                    FROM dbo.arek e2 WITH (NOLOCK)
			                                                WHERE e1.arek_mandant = e2.arek_mandant
									                          	  AND e1.arek_key_agru = e2.arek_key_agru
                                                             	 AND e1.arek_key_aaus = e2.arek_key_aaus
									                             AND e1.arek_ab = e2.arek_ab)
  LEFT JOIN dbo.arvk v1 WITH (NOLOCK) ON v1.arvk_mandant = aaus_mandant 
                                     AND v1.arvk_key_agru = aaus_key_agru
                                     AND v1.arvk_key_aaus = aaus_key_aaus
                                     AND v1.arvk_key_fili = 0 
						             AND v1.arvk_ab = e1.arek_ab
						             AND v1.arvk_pos_ref = e1.arek_pos_ref
WHERE agru_key_agru > 0 AND agru_deldat IS NULL
<<filterArtikel>>
";

            // Reads the scratch rows (DISTINCT) and adds article, variant, branch, size and colour
            // details. It also adds manufacturer (lief a via agru_key_lief), supplier (lief b via
            // stored key_lief), width, season and trademark. agru_anr falls back to dadp_ean. The
            // current sale price takes, for branch 0, the latest arvk_ab not after GETDATE(), then
            // the lowest arvk_pos_ref at or above the row's pos_ref. With price rows at 1 and 5, a
            // row at 3 gets 5 and a row at 6 gets NULL. The order season prefers
            // bebw_key_saison_dispo over bkop_key_saison.
            _SqlHoleAlleAnbPositionenOhneArtikel =
@"
SELECT DISTINCT Auftrag, bpag_bestnr, bpag_lfd_nr, agru_key_agru, aaus_key_aaus, agru_matchcode, 
       ISNULL(agru_anr, dadp_ean) AS agru_anr,
	   a.lief_kurz AS hersteller, a.lief_key_lief AS keyHerst, ISNULL(aaus_ordernr,'') AS aaus_ordernr, 
	   b.lief_kurz AS lieferant, b.lief_key_lief AS keyLief, ISNULL(aaus_lianr,'') AS aaus_lianr, 
       agru_libez, aaus_farbe, ISNULL(farb_bez, '') AS farb_bez, 
	   asais.sais_key_saison, asais.sais_saison, asais.sais_bez, aaus_weite, 
	   ISNULL(weit_bez, '') AS weit_bez, agru_Trademark, ISNULL(trmk_Bez, '') AS trmk_Bez,
	   agru_edi_artikel, ISNULL(bkop_auftragsnr, '') AS bkop_auftragsnr, 
       ISNULL(bkop_memo, '') AS bkop_memo, ISNULL(bkop_auftrag_lief,'') AS bkop_auftrag_lief, 
	   ISNULL(lieferschein,'') AS lieferschein, 
       bpag_liefzeit, eingangsdatum, fili_kurz, fili_key_fili, pos_ref AS bpag_pos_ref, bpag_menge, 
       bpag_ek, bpag_ek_lief, bpag_ek_brutto, bpag_ek_kosten, bpag_vk_soll_netto, bpag_vk_soll_brutto, 
	   bpar_statuswe,  bpag_eing_menge, aaus_bild_name, grps_groesse, bpar_Valuta , wkop_Rechn_Nr,  
	   v1.arvk_vk_akt, bpar_waer, bpar_kurs, CONVERT(NVARCHAR(4000), agru_memo) AS agru_memo,
       KeyPrak, wpag_Menge, Beig, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag,
       dadp_menge, dadp_we_menge, dadp_best_menge, dadp_key_dadk, dadp_key_dadp, dadp_status,
       ISNULL(dadp_paketnummer,'') AS dadp_paketnummer, ISNULL(dadp_lieferscheinnummer,'') AS dadp_lieferscheinnummer, ISNULL(dadp_referenznummer,'') AS dadp_referenznummer,
       RechnungsDatum, key_vert, bpag_geprueft, wpag_verteilt, ISNULL(vert_bez, '') AS vert_bez,
       dsais.sais_key_saison AS KeyAuftragsSaison, dsais.sais_bez AS AuftragsSaison, bpag_key_akez, bkop_key_fili_Lieferort, ISNULL(agru_warengrp,'') AS agru_warengrp,
       STUFF((SELECT DISTINCT (SELECT '@@' +  CONVERT(VARCHAR(10),kund_kund) + '::' + 
                                                    CASE WHEN ISNULL(adre_kategorie, 0) = 0 
                                                    THEN LTRIM(RTRIM(LTRIM(RTRIM(" + platzhalterAdreName1 + @")) + ' ' + LTRIM(RTRIM(" + platzhalterAdreName2 + @"))))
                                                    ELSE LTRIM(RTRIM(LTRIM(RTRIM(" + platzhalterFirma + @")) + ' ' + LTRIM(RTRIM(" + platzhalterFirma2 + @"))))
                                                    END + ';;' + ISNULL(blgk_belegnummer, '') AS [text()]
                                                    FROM dbo.diku d2 WITH (NOLOCK)
                                                    JOIN dbo.kund WITH (NOLOCK) ON kund_key_kund = d2.diku_key_kund
                                                    JOIN dbo." + platzhalterTabelleAdre + @" WITH (NOLOCK) ON adre_key_adre = kund_key_kund AND adre_ansart = diku_ansart AND adre_typ = 2
                                                    LEFT JOIN dbo.bldi b1 WITH (NOLOCK) ON b1.bldi_key_diku = d2.diku_key_diku
                                                    LEFT JOIN dbo.blgk WITH (NOLOCK) ON blgk_key_blgk = b1.bldi_key_blgk
                                                    WHERE d2.diku_mandant  = <<TempTab>>.mandant
                                                      AND d2.diku_bestnr   = <<TempTab>>.bpag_bestnr
                                                      AND d2.diku_key_agru = <<TempTab>>.key_agru
                                                      AND d2.diku_key_aaus = <<TempTab>>.key_aaus
                                                      AND d2.diku_lfdnr    = <<TempTab>>.bpag_lfd_nr
                                                      AND d2.diku_key_fili = <<TempTab>>.key_fili
                                                    ORDER BY d2.diku_key_diku
                                                    FOR XML PATH(''),Type, Root).value('root[1]','NVARCHAR(MAX)')), 1, 2, '') AS Kundenbestellung
    <<VedesLieferantenAnr>>
  FROM <<TempTab>>
  LEFT JOIN dbo.agru WITH (NOLOCK) ON agru_mandant = mandant 
                                  AND agru_key_agru = key_agru
  LEFT JOIN dbo.aaus WITH (NOLOCK) ON aaus_mandant = mandant 
                                  AND aaus_key_agru = key_agru 
                                  AND aaus_key_aaus = key_aaus
<<TempAttrJoinFuerAnzeige>>
  LEFT JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = mandant 
                                  AND fili_key_fili = key_fili
  LEFT JOIN dbo.grps WITH (NOLOCK) ON grps_mandant = mandant 
                                  AND agru_gg = grps_gg 
                                  AND pos_ref = grps_pos_ref
  LEFT JOIN dbo.lief a WITH (NOLOCK) ON a.lief_mandant = mandant 
                                    AND a.lief_key_lief = agru_key_lief
  LEFT JOIN dbo.lief b WITH (NOLOCK) ON b.lief_mandant = mandant 
                                    AND b.lief_key_lief = key_lief
  LEFT JOIN dbo.farb WITH (NOLOCK) ON farb_mandant = mandant 
                     AND farb_farbe = aaus_farbe
  LEFT JOIN dbo.weit WITH (NOLOCK) ON weit_mandant = mandant 
                     AND weit_weite = aaus_weite
  LEFT JOIN dbo.sais asais WITH (NOLOCK) ON asais.sais_mandant = mandant 
                           AND asais.sais_key_saison = agru_key_saison
  LEFT JOIN dbo.trmk WITH (NOLOCK) ON trmk_mandant = mandant 
                                  AND trmk_Trademark = agru_Trademark
  LEFT JOIN dbo.arvk v1 WITH (NOLOCK) ON v1.arvk_mandant = aaus_mandant 
                                     AND v1.arvk_key_agru = aaus_key_agru
                                     AND v1.arvk_key_aaus = aaus_key_aaus
                                     AND v1.arvk_key_fili = 0 
						             AND v1.arvk_ab = (SELECT MAX(v3.arvk_ab)
                                                       FROM dbo.arvk v3 WITH (NOLOCK)
                                                       WHERE v1.arvk_mandant = v3.arvk_mandant
                                                         AND v1.arvk_key_agru = v3.arvk_key_agru
														 	AND v1.arvk_key_aaus = v3.arvk_key_aaus
															AND v3.arvk_key_fili = 0
															AND v3.arvk_ab <= GETDATE())
						             AND v1.arvk_pos_ref = (SELECT MIN(v2.arvk_pos_ref) 
						             				       FROM dbo.arvk v2 WITH (NOLOCK)
			                                                WHERE v1.arvk_mandant = v2.arvk_mandant
						             					      AND v1.arvk_key_agru = v2.arvk_key_agru
						             						  AND v1.arvk_key_aaus = v2.arvk_key_aaus
						             						  AND v1.arvk_ab = v2.arvk_ab						 
						             						  AND v2.arvk_pos_ref >= pos_ref)
  LEFT JOIN dbo.sais dsais WITH (NOLOCK) ON dsais.sais_mandant = agru_mandant
					                    AND dsais.sais_key_saison = ISNULL(bebw_key_saison_dispo, bkop_key_saison)";
            // ORDER BY 1 sorts by the first selected column, Auftrag, descending, so open dispos
            // (2) come before received goods (1) and DesAdv or article rows (0); ties go by order
            // number, then article number. The batch drops the table itself right after this read.
            _SqlLoescheTempTab =
@"
ORDER by 1 DESC, bpag_bestnr, agru_anr

DROP TABLE <<TempTab>>
";

            // Extra ON conditions tying a dispo to the receipt position's order number, line and
            // branch; the leading AND lets the text extend the dadp join's ON clause, which is
            // where the <<DadpWpagJoin>> token sits.
            DadpWpagJoin =
@"AND dadp_bestnr = wpag_bestnr
                             AND dadp_best_lfd_nr = wpag_lfd_nr
                             AND dadp_best_key_fili = wpag_key_fili";

            // Same shape, tying a dispo to the receipt keys wkop, wpar and wpag; these three
            // conditions already appear in the receipt block's own dadp join.
            DesAdvDadpWpagJoin =
@"AND dadp_key_wkop = wpag_key_wkop
                                   AND dadp_key_wpar = wpag_key_wpar
                                   AND dadp_key_wpag = wpag_key_wpag";

            // Collects the distinct order and line numbers that have a dispo with status up to 6
            // into #TmpDadp; the text needs a @Mandant parameter bound when the batch runs.
            TempDadp =
@"
SELECT DISTINCT dadp_mandant, dadp_bestnr, dadp_best_lfd_nr
INTO #TmpDadp
   FROM dbo.dadp WITH (NOLOCK)
   WHERE dadp_mandant = @Mandant
     AND dadp_status <= 6
";

            // An inner JOIN, so wherever it is placed it removes each row whose bpag order and
            // line have no entry in #TmpDadp, including receipt rows with no bpag match; #TmpDadp
            // must already exist at that point.
            TempDadpJoin =
@"  JOIN #TmpDadp D
    ON D.dadp_mandant = bpag_mandant 
   AND D.dadp_bestnr  = bpag_bestnr 
   AND D.dadp_best_lfd_nr = bpag_lfd_nr
";
            // A LEFT JOIN on attr keyed by agru and aaus, so rows without attributes are kept.
            TempAttrJoin = @" 
  LEFT JOIN dbo.attr WITH (NOLOCK) ON attr_mandant  = agru_mandant
                                  AND attr_key_agru = agru_key_agru
                                  AND attr_key_aaus = aaus_key_aaus";
            // Same text as TempAttrJoin, but as its own property it can be changed for the final
            // SELECT without touching the insert blocks.
            TempAttrJoinFuerAnzeige = @" 
  LEFT JOIN dbo.attr WITH (NOLOCK) ON attr_mandant  = agru_mandant
                                  AND attr_key_agru = agru_key_agru
                                  AND attr_key_aaus = aaus_key_aaus";
            // Starts with a comma so it can follow the Kundenbestellung column directly; the
            // column comes from attr, so the same SELECT needs the attr join.
            VedesLieferantenAnr = ", attr_vedes_lieferantenanr";
        }
        #endregion

        /// <summary>
        /// Returns the statement unchanged; being virtual, a derived class can rewrite a finished
        /// statement here.
        /// </summary>
        public virtual string PasseStatementAn(string statement)
        {
            return statement;
        }
    }
}
