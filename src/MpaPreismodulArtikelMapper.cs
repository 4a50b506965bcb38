/*
 * Maps marketplace price-module article rows (table mpap) to MpaPreismodulArtikel objects, through
 * three read paths: a one-row summary over an action, a paged list and a single article group.
 * Both list queries start from SQL templates with placeholders. _ErstelleSelectStatement fills
 * those placeholders with the display columns, the LEFT JOINs and the ORDER BY that a column
 * selection (Ferg entries) requires. The join text comes from a key-to-fragment dictionary that
 * _ErstelleJoins rebuilds before every statement is assembled. Each result row, whichever query
 * produced it, is turned into an object by ErzeugeDatenObjektAus.
 */
#region Using

using System.Collections.Generic;
using System.Linq;
using System.Data;
using System;
using ElvoNex.Tools;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend;
using GlobaleDefinitionen.Auswertung.Listen;
using GlobaleDefinitionen;
using System.Collections.ObjectModel;
using GlobaleDefinitionen.WebService;

#endregion

namespace ElvoNex.Datenzugriff
{
    public class MpaPreismodulArtikelMapper : DatenMapper<MpaPreismodulArtikel>, IMpaPreismodulArtikelMapper
    {

        #region Felder

        /// <summary>
        /// Every join fragment matches on mpap_mandant plus its own keys. The agru join sits at the
        /// root of the chain: grps, lief, sais, wgru and trmk read agru columns in their ON
        /// clauses.
        /// </summary>
        private const string _AgruJoin = @"
LEFT JOIN dbo.agru
    ON agru_mandant = mpap_mandant
   AND agru_key_agru = mpap_key_agru
";

        /// <summary>
        /// The aaus row is matched by the same article group key plus the variant key. Weit, farb
        /// and matr hang off its columns.
        /// </summary>
        private const string _AausJoin = @"
LEFT JOIN dbo.aaus
    ON aaus_mandant = mpap_mandant
   AND aaus_key_agru = mpap_key_agru
   AND aaus_key_aaus = mpap_key_aaus
";

        /// <summary>
        /// Needs agru_gg, so this fragment is only valid after _AgruJoin in the statement.
        /// _ErstellePlatzhalterJoin makes sure of that by emitting agru first.
        /// </summary>
        private const string _GrpsJoin = @"
LEFT JOIN dbo.grps
    ON grps_mandant = mpap_mandant
   AND grps_gg = agru_gg
   AND grps_pos_ref = mpap_pos_ref
";

        /// <summary>
        /// The supplier is reached through agru_key_lief, not through an mpap column.
        /// </summary>
        private const string _LiefJoin = @"
LEFT JOIN dbo.lief
    ON lief_mandant = mpap_mandant
   AND lief_key_lief = agru_key_lief
";

        /// <summary>
        /// The attr row is keyed like aaus (group plus variant). It is the source of the stkz and
        /// kond keys.
        /// </summary>
        private const string _AttrJoin = @"
LEFT JOIN dbo.attr
    ON attr_mandant = mpap_mandant
   AND attr_key_agru = mpap_key_agru
   AND attr_key_aaus = mpap_key_aaus
";

        private const string _SaisJoin = @"
LEFT JOIN dbo.sais
    ON sais_mandant = mpap_mandant
   AND sais_key_saison = agru_key_saison
";

        private const string _RvwpJoin = @"
LEFT JOIN dbo.rvwp
    ON rvwp_mandant = mpap_mandant
   AND rvwp_key_agru = mpap_key_agru
   AND rvwp_key_aaus = mpap_key_aaus
";

        /// <summary>
        /// Reads attr_key_stkz, so attr must already be joined. _ErstellePlatzhalterJoin inserts
        /// attr just before stkz or kond.
        /// </summary>
        private const string _StkzJoin = @"
LEFT JOIN dbo.stkz
    ON stkz_mandant = mpap_mandant
   AND stkz_key_stkz = attr_key_stkz
";

        private const string _KondJoin = @"
LEFT JOIN dbo.kond
    ON kond_mandant = mpap_mandant
   AND kond_key_kond = attr_key_kond
";

        /// <summary>
        /// Joined directly on mpap_key_mapl. It is always emitted together with agru and aaus
        /// whenever any table is needed.
        /// </summary>
        private const string _MaplJoin = @"
LEFT JOIN dbo.mapl
    ON mapl_mandant = mpap_mandant
   AND mapl_key_mapl = mpap_key_mapl
";

        /// <summary>
        /// Weite, farbe and material all resolve through aaus columns, so they depend on the aaus
        /// join coming earlier.
        /// </summary>
        private const string _WeiteJoin = @"
LEFT JOIN dbo.weit
    ON weit_mandant = mpap_mandant
   AND weit_weite = aaus_weite
";

        private const string _FarbeJoin = @"
LEFT JOIN dbo.farb
    ON farb_mandant = mpap_mandant
   AND farb_farbe = aaus_farbe
";

        private const string _WarenGruppeJoin = @"
LEFT JOIN dbo.wgru
    ON wgru_mandant = mpap_mandant
   AND wgru_warengrp = agru_warengrp
";

        private const string _HandelsmarkeJoin = @"
LEFT JOIN dbo.trmk
    ON trmk_mandant = mpap_mandant
   AND trmk_trademark = agru_trademark
";

        private const string _MaterialJoin = @"
LEFT JOIN dbo.matr
    ON matr_mandant = mpap_mandant
   AND matr_matr = aaus_matr
";

        /// <summary>
        /// Maps a table key such as "agru" to its LEFT JOIN text. It is null until _ErstelleJoins
        /// runs, so the _HoleJoinWhenVorhanden lookups must only be called after it.
        /// </summary>
        private Dictionary<string, string> _Joins;

        #endregion

        #region Protected Felder

        /// <summary>
        /// Aggregating statement for one action. It yields a single totals row.
        /// </summary>
        protected string _SqlSelectSumme;

        /// <summary>
        /// Plain row select whose &lt;&lt;PlatzhalterWhere&gt;&gt; is left for the inherited filter
        /// routine.
        /// </summary>
        protected string _SqlSelectPositionen;

        #endregion

        #region Implementierung der Schnittstelle

        public ObservableCollection<MpaPreismodulArtikel> HolePreismodulArtikelSumme(ServerParameter serverParameter, int keyMpak, KalkulationsBerechnungsart kalkulationsberechnungsart)
        {
            var parameter = new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Aktion", keyMpak),
                Abfragen.ErzeugeParameter("@Kalkulationsberechnungsart", (int)kalkulationsberechnungsart)
            };

            // No placeholders appear in the summary statement, so it runs without going through
            // _ErstelleSelectStatement.
            return _FuehreSqlStatementAus(serverParameter, parameter, _SqlSelectSumme);
        }
        
        /// <summary>
        /// Returns one page of action rows. zeilenUeberspringen and zeilenAnzeigen feed
        /// OFFSET/FETCH: with skip 100 and fetch 50, rows 101 to 150 in the chosen sort order come
        /// back.
        /// </summary>
        public ObservableCollection<MpaPreismodulArtikel> HoleMpaPreismodulArtikelFuer(ServerParameter serverParameter, IList<Ferg> fergliste, string sortierung, int keyMpak, int zeilenUeberspringen, int zeilenAnzeigen, bool bildnameHinzufuegen)
        {
            // The image column is swapped in first, on a local copy of the template, so the shared
            // _SqlSelectAlle keeps its placeholder for later calls. The inserted text carries its
            // own trailing comma, so it sits in front of the display columns.
            string selecteAlle = _SqlSelectAlle.Replace("<<PlatzhalterBildname>>",bildnameHinzufuegen ? " aaus_bild_name," : string.Empty);

            // Builds the display-column, join and ORDER BY parts from the same Ferg selection.
            string sqlStatement = _ErstelleSelectStatement(fergliste, sortierung, selecteAlle);
            var parameter = new[]
                                {
                                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                    Abfragen.ErzeugeParameter("@Aktion", keyMpak),
                                    Abfragen.ErzeugeParameter("@RowsToSkip", zeilenUeberspringen),
                                    Abfragen.ErzeugeParameter("@FetchRows", zeilenAnzeigen)
                                };
            return _FuehreSqlStatementAus(serverParameter, parameter, sqlStatement);
        }

        public ObservableCollection<MpaPreismodulArtikel> HoleMpaPreismodulArtikelFuer(ServerParameter serverParameter, IList<Ferg> fergliste, string sortierung, int keyMpak, int keyAgru)
        {
            string sqlStatement = _ErstelleSelectStatement(fergliste, sortierung, _SqlSelectEinen);
            var parameter = new[]
                                {
                                    Abfragen.ErzeugeParameter("@Mandant",serverParameter.Mandant),
                                    Abfragen.ErzeugeParameter("@Aktion",keyMpak),
                                    Abfragen.ErzeugeParameter("@KeyAgru",keyAgru)
                                };
            return _FuehreSqlStatementAus(serverParameter,parameter,sqlStatement);
        }

        /// <summary>
        /// Fills the template's three placeholders from the Ferg list. Entries whose list reference
        /// is unknown to MppaListenDefinitionen add neither a column nor a join.
        /// </summary>
        private string _ErstelleSelectStatement(IList<Ferg> fergliste, string sortierung, string sqlSelect)
        {
            // Rebuilds the join dictionary so that the _HoleJoinWhenVorhanden calls below find it
            // populated.
            _ErstelleJoins();
            var mppaListenDefinitionen = new MppaListenDefinitionen();

            // Column names are joined with ", " in the order of the Ferg list.
            string anzeigeSpalten = string.Join(", ", _ErmittleAnzeigeSpalten(fergliste, mppaListenDefinitionen));
            // The text replaces <<PlatzhalterOrderBy>> as it stands, so a caller-supplied value
            // has to carry the ORDER BY keyword itself. The default also gives the paged template
            // the ORDER BY that SQL Server requires for OFFSET/FETCH.
            if (string.IsNullOrEmpty(sortierung))
            {
                sortierung = "ORDER BY agru_anr";
            }

            // Tables come from the same definitions as the columns, so each displayed column has
            // its source table joined.
            List<string> benötigteTabellen = _ErmittleTabellenListe(fergliste, mppaListenDefinitionen);
            // Plain string replacement. Each placeholder is expected once per template, and the
            // ORDER BY text lands right after the join block and WHERE clause.
            return
                sqlSelect.
                      Replace("<<PlatzhalterSelect>>", anzeigeSpalten).
                      Replace("<<PlatzhalterJoin>>", _ErstellePlatzhalterJoin(benötigteTabellen)).
                      Replace("<<PlatzhalterOrderBy>>", sortierung);
        }

        /// <summary>
        /// Sets the statement templates that the read methods above use.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectPositionen = @"SELECT * FROM dbo.mpap WHERE mpap_mandant = @Mandant <<PlatzhalterWhere>>";
                // Averages over marketplaces. Each article group's sums are divided by its count
                // of distinct marketplaces, and the outer SELECT then adds the groups up. For
                // example, one group with bestand 10 in each of 3 marketplaces gives 30/3 = 10.
                // With zero or one marketplace the count is forced to 1 and the rows are narrowed
                // to @ErsterMarktplatz. Only in that case are vk_mp, vk_neu, the three
                // preisverlust columns and mpap_neu_kalkulation computed; otherwise they are 0.00.
                _SqlSelectSumme = @"
DECLARE @AnzahlAusgewaehlteMarktplaetze TINYINT,
        @ErsterMarktplatz INT

SELECT @AnzahlAusgewaehlteMarktplaetze = CASE (SELECT COUNT(DISTINCT mpap_key_mapl) FROM dbo.mpap WITH(NOLOCK) WHERE mpap_mandant = @Mandant AND mpap_key_mpak = @Aktion) 
                                         WHEN 0 
                                         THEN 1
                                         ELSE (SELECT COUNT(DISTINCT mpap_key_mapl) FROM dbo.mpap WITH(NOLOCK) WHERE mpap_mandant = @Mandant AND mpap_key_mpak = @Aktion) 
                                         END
SELECT @ErsterMarktplatz = (SELECT DISTINCT TOP 1 mpap_key_mapl FROM dbo.mpap WITH(NOLOCK) WHERE mpap_mandant = @Mandant AND mpap_key_mpak = @Aktion)

SELECT
  (CASE WHEN @AnzahlAusgewaehlteMarktplaetze > 1 THEN 0 ELSE 1 END)  AS IstEinzelnerMarktplatzAusgewaehlt,
  SUM(g.anzahlPositionen) AS anzahlPositionenInMpap,
  SUM(g.artikel_summe) AS artikel_summe,
  SUM(g.mpap_bestand) AS mpap_bestand,
  SUM(g.mpap_dispo) AS mpap_dispo,
  SUM(g.mpap_umsatz) AS mpap_umsatz,
  SUM(g.mpap_ek_brutto) AS mpap_ek_brutto,
  SUM(g.mpap_vk_akt_summe) AS mpap_vk_akt_summe,
  SUM(g.mpap_ek_netto) AS mpap_ek_netto,
  SUM(g.mpap_kalkulation) AS mpap_kalkulation,
  SUM(g.mpap_vk_soll) AS mpap_vk_soll,
  SUM(g.mpap_vk_redu) AS mpap_vk_redu,
  SUM(g.mpap_vk_mp) AS mpap_vk_mp,
  SUM(g.mpap_vk_neu) AS mpap_vk_neu,
  SUM(g.preisverlust_vkAkt_zu_vkMp) AS preisverlust_vkAkt_zu_vkMp,
  SUM(g.preisverlust_vkAkt_zu_VkNeu) AS preisverlust_vkAkt_zu_VkNeu,
  SUM(g.preisverlust_vkMp_zu_vkNeu) AS preisverlust_vkMp_zu_vkNeu,
  SUM(g.mpap_neu_kalkulation) AS mpap_neu_kalkulation
  
  FROM 
   (
    SELECT
      CONVERT(INT, COUNT(*)) AS anzahlPositionen
      ,CONVERT(INT, COUNT(*) / COUNT(mpap_key_mapl) ) AS artikel_summe
      ,CONVERT(NUMERIC(11,0),(SUM(mpap_bestand) / COUNT(DISTINCT mpap_key_mapl))) mpap_bestand
      ,CONVERT(NUMERIC(11,0), ISNULL(SUM(mpap_dispo), 0) / COUNT(DISTINCT mpap_key_mapl)) AS mpap_dispo
      ,CONVERT(NUMERIC(11,0), ISNULL(SUM(mpap_umsatz), 0) / COUNT(DISTINCT mpap_key_mapl)) AS mpap_umsatz
      ,CONVERT(NUMERIC(11,2), ISNULL(SUM(mpap_ek_brutto * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl))  AS mpap_ek_brutto
      ,CONVERT(NUMERIC(11,2), ISNULL(SUM(CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END * mpap_bestand), 0) 
      / COUNT(DISTINCT mpap_key_mapl))  AS mpap_vk_akt_summe
      ,CONVERT(NUMERIC(11,2), ISNULL(SUM(mpap_ek_netto * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl)) AS mpap_ek_netto

      ,dbo.FRD_Get_Kalkulation (
      @Mandant, ISNULL(SUM(mpap_ek_brutto * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl),
      ISNULL(SUM(mpap_ek_netto * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl) ,
      ISNULL(SUM(mpap_vk_soll * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl),
      @Kalkulationsberechnungsart)
      AS mpap_kalkulation

      ,CONVERT(NUMERIC(11,2), ISNULL(SUM(mpap_vk_soll * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl))  AS mpap_vk_soll
      ,CONVERT(NUMERIC(11,2), ISNULL(SUM(mpap_vk_redu * mpap_bestand), 0) / COUNT(DISTINCT mpap_key_mapl))  AS mpap_vk_redu

      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze = 1 THEN 
          ISNULL(SUM((CASE WHEN mpap_vk_mp <> 0 THEN mpap_vk_mp ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END) * mpap_bestand), 0) 
       ELSE 
          0.00
       END AS mpap_vk_mp
      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze = 1 THEN 
          ISNULL(SUM((CASE WHEN mpap_vk_neu <> 0 THEN mpap_vk_neu ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END) * mpap_bestand), 0) 
       ELSE 0.00 
       END AS mpap_vk_neu

---------- preisverlust_vkAkt_zu_vkMp entspricht Sum(x => x.mpap_vk_akt * x.bestand) Minus Sum(x => (x.mpap_vk_mp == 0 ? x.mpap_vk_akt : x.mpap_vk_mp) * x.bestand)----------------------

      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze <> 1 THEN 0.00
            ELSE SUM (mpap_bestand * ((CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) - (CASE WHEN mpap_vk_mp <> 0 THEN mpap_vk_mp ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END)))
       END AS preisverlust_vkAkt_zu_vkMp

----------preisverlust_vkAkt_zu_VkNeu entspricht Sum(x => x.mpap_vk_akt * x.bestand) Minus Sum(x => (x.mpap_vk_neu == 0 ? x.mpap_vk_akt : x.mpap_vk_neu) * x.bestand)----------------------

      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze <> 1 THEN 0.00
            ELSE SUM (mpap_bestand * ((CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) -  (CASE WHEN mpap_vk_neu <> 0 THEN mpap_vk_neu ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END)))
       END AS preisverlust_vkAkt_zu_VkNeu

      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze <> 1 THEN 0.00
            ELSE SUM (mpap_bestand * ((CASE WHEN mpap_vk_mp <> 0 THEN mpap_vk_mp ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END) -
                                      (CASE WHEN mpap_vk_neu <> 0 THEN mpap_vk_neu ELSE (CASE WHEN mpap_vk_redu = 0 THEN mpap_vk_soll ELSE mpap_vk_redu END) END)))
       END AS preisverlust_vkMp_zu_vkNeu

      ,CASE WHEN @AnzahlAusgewaehlteMarktplaetze = 1 AND SUM(mpap_vk_neu * mpap_bestand) > 0 THEN 
          dbo.FRD_Get_Kalkulation (@Mandant, ISNULL(SUM(mpap_ek_brutto * mpap_bestand), 0), ISNULL(SUM(mpap_ek_netto * mpap_bestand), 0) , ISNULL(SUM(mpap_vk_neu * mpap_bestand), 0), @Kalkulationsberechnungsart) 
       ELSE 0.00
       END AS mpap_neu_kalkulation
  FROM dbo.mpap WITH(NOLOCK)
 WHERE mpap_mandant = @Mandant
   AND mpap_key_mpak = @Aktion
   AND mpap_key_mapl = CASE WHEN @AnzahlAusgewaehlteMarktplaetze = 1 THEN 
       @ErsterMarktplatz
   ELSE
       mpap_key_mapl
   END
GROUP BY mpap_key_agru ) AS g
;";
            // Paged list template. Besides the three placeholders filled by
            // _ErstelleSelectStatement, it has <<PlatzhalterBildname>>, which the paged caller
            // replaces. Its WHERE clause reads agru_deldat and agru_deleditor, so the agru join
            // must be in the join block.
            _SqlSelectAlle = @"
SELECT mpap_mandant, mpap_key_mpak, mpap_key_mpap, mpap_key_agru, mpap_key_aaus, mpap_pos_ref, mpap_key_mapl, mpap_aq_prozent, mpap_prof_prozent, 
      <<PlatzhalterBildname>>
      <<PlatzhalterSelect>>
      ,mpap_editor
      ,mpap_editdat
  FROM dbo.mpap
  LEFT JOIN dbo.mpak ON mpak_mandant = mpap_mandant AND mpak_key_mpak = mpap_key_mpak
  <<PlatzhalterJoin>>
 WHERE mpap_mandant = @Mandant
   AND mpap_key_mpak = @Aktion
   AND agru_deldat IS NULL 
   AND agru_deleditor IS NULL 
  <<PlatzhalterOrderBy>>
OFFSET @RowsToSkip ROWS  
 FETCH NEXT @FetchRows ROWS ONLY";
            // Same shape as _SqlSelectAlle, narrowed to one article group and without OFFSET/FETCH
            // or the image-name and percentage columns.
            _SqlSelectEinen = @"
SELECT mpap_mandant, mpap_key_mpak, mpap_key_mpap, mpap_key_agru, mpap_key_aaus, mpap_pos_ref, mpap_key_mapl,
      <<PlatzhalterSelect>>
      ,mpap_editor
      ,mpap_editdat
  FROM dbo.mpap
  LEFT JOIN dbo.mpak ON mpak_mandant = mpap_mandant AND mpak_key_mpak = mpap_key_mpak
  <<PlatzhalterJoin>>
 WHERE mpap_mandant = @Mandant
   AND mpap_key_mpak = @Aktion
   And mpap_key_agru = @KeyAgru
   AND agru_deldat IS NULL 
   AND agru_deleditor IS NULL 
  <<PlatzhalterOrderBy>>";
        }

        /// <summary>
        /// One factory serves the summary, paged and single-group results, which return different
        /// column sets. Every property is therefore read by column name through the inherited
        /// _ErmittleWert, whatever subset of columns the executed statement produced.
        /// </summary>
        public override MpaPreismodulArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Vk-aktuell in the summary means mpap_vk_redu, or mpap_vk_soll when the reduced price
            // is 0. AnzahlPositionenInMpap and IstEinzelnerMarktplatzAusgewaehlt read the
            // summary's aliases, and Status Original marks the object as freshly loaded.
            var mpap = new MpaPreismodulArtikel
                           {
                               mpap_mandant = _ErmittleWert<byte>(datensatz, "mpap_mandant"),
                               mpap_key_mpak = _ErmittleWert<int>(datensatz, "mpap_key_mpak"),
                               mpap_key_mpap = _ErmittleWert<int>(datensatz, "mpap_key_mpap"),
                               mpap_key_agru = _ErmittleWert<int>(datensatz, "mpap_key_agru"),
                               mpap_key_aaus = _ErmittleWert<byte>(datensatz, "mpap_key_aaus"),
                               mpap_pos_ref = _ErmittleWert<byte>(datensatz, "mpap_pos_ref"),
                               mpap_key_mapl = _ErmittleWert<int>(datensatz, "mpap_key_mapl"),
                               agru_matchcode = _ErmittleWert<int>(datensatz, "agru_matchcode"),
                               agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                               grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                               lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                               aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                               attr_vedes_lieferantenanr = _ErmittleWert<string>(datensatz, "attr_vedes_lieferantenanr"),
                               agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                               farb_bez = _ErmittleWert<string>(datensatz, "farb_bez"),
                               trmk_bez = _ErmittleWert<string>(datensatz, "trmk_bez"),
                               weit_bez = _ErmittleWert<string>(datensatz, "weit_bez"),
                               wgru_bez = _ErmittleWert<string>(datensatz, "wgru_bez"),
                               agru_memo = _ErmittleWert<string>(datensatz, "agru_memo"),
                               sais_bez = _ErmittleWert<string>(datensatz, "sais_bez"),
                               matr_bez = _ErmittleWert<string>(datensatz, "matr_bez"),
                               rvwp_versandkosten = _ErmittleWert<decimal>(datensatz, "rvwp_versandkosten"),
                               attr_festpreis = _ErmittleWert<bool>(datensatz, "attr_festpreis"),
                               attr_vertriebsstatus = _ErmittleWert<string>(datensatz, "attr_vertriebsstatus"),
                               attr_werbeartikel = _ErmittleWert<bool>(datensatz, "attr_werbeartikel"),
                               attr_werbemittel = _ErmittleWert<string>(datensatz, "attr_werbemittel"),
                               stkz_bez = _ErmittleWert<string>(datensatz, "stkz_bez"),
                               aaus_bild_name = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                               kond_bez = _ErmittleWert<string>(datensatz, "kond_bez"),
                               mapl_bezeichnung = _ErmittleWert<string>(datensatz, "mapl_bezeichnung"),
                               mpap_bestand = _ErmittleWert<decimal>(datensatz, "mpap_bestand"),
                               mpap_dispo = _ErmittleWert<decimal>(datensatz, "mpap_dispo"),
                               mpap_umsatz = _ErmittleWert<decimal>(datensatz, "mpap_umsatz"),
                               mpap_umsatz_positiv = _ErmittleWert<decimal>(datensatz, "mpap_umsatz_positiv"),
                               mpap_umsatz_onlinefilialen = _ErmittleWert<decimal>(datensatz, "mpap_umsatz_onlinefilialen"),
                               mpap_preissprung = _ErmittleWert<bool>(datensatz, "mpap_preissprung"),
                               mpap_filialpreis = _ErmittleWert<bool>(datensatz, "mpap_filialpreis"),
                               mpap_ek_brutto = _ErmittleWert<decimal>(datensatz, "mpap_ek_brutto"),
                               mpap_ek_netto = _ErmittleWert<decimal>(datensatz, "mpap_ek_netto"),
                               mpap_rabatt = _ErmittleWert<decimal>(datensatz, "mpap_rabatt"),
                               mpap_kalkulation = _ErmittleWert<decimal>(datensatz, "mpap_kalkulation"),
                               mpap_vk_soll = _ErmittleWert<decimal>(datensatz, "mpap_vk_soll"),
                               mpap_vk_redu = _ErmittleWert<decimal>(datensatz, "mpap_vk_redu"),
                               mpap_vk_mond = _ErmittleWert<decimal>(datensatz, "mpap_vk_mond"),
                               mpap_vk_next = _ErmittleWert<decimal>(datensatz, "mpap_vk_next"),
                               mpap_vk_next_datum = _ErmittleWert<DateTime>(datensatz, "mpap_vk_next_datum"),
                               mpap_vk_neu = _ErmittleWert<decimal>(datensatz, "mpap_vk_neu"),
                               mpap_neu_kalkulation = _ErmittleWert<decimal>(datensatz, "mpap_neu_kalkulation"),
                               mpap_vk_mp = _ErmittleWert<decimal>(datensatz, "mpap_vk_mp"),
                               mpap_vk_soll_diff_prozent = _ErmittleWert<decimal>(datensatz, "mpap_vk_soll_diff_prozent"),
                               mpap_vk_soll_diff = _ErmittleWert<decimal>(datensatz, "mpap_vk_soll_diff"),
                               mpap_ab_datum = _ErmittleWert<DateTime>(datensatz, "mpap_ab_datum"),
                               mpap_vkkond_preis = _ErmittleWert<decimal>(datensatz, "mpap_vkkond_preis"),
                               mpap_bester_preis = _ErmittleWert<decimal>(datensatz, "mpap_bester_preis"),
                               mpap_durchschnittspreis = _ErmittleWert<decimal>(datensatz, "mpap_durchschnittspreis"),
                               mpap_anzahl = _ErmittleWert<int>(datensatz, "mpap_anzahl"),
                               mpap_orq_prozent = _ErmittleWert<decimal>(datensatz, "mpap_orq_prozent"),
                               mpap_aq_prozent = _ErmittleWert<decimal>(datensatz, "mpap_aq_prozent"),
                               mpap_prof_prozent = _ErmittleWert<decimal>(datensatz, "mpap_prof_prozent"),
                               mpap_editor = _ErmittleWert<short>(datensatz, "mpap_editor"),
                               mpap_editdat = _ErmittleWert<DateTime>(datensatz, "mpap_editdat"),
                               artikel_summe = _ErmittleWert<int>(datensatz, "artikel_summe"),
                               mpap_vk_akt_summe = _ErmittleWert<decimal>(datensatz, "mpap_vk_akt_summe"),
                               preisverlust_vkAkt_zu_vkMp = _ErmittleWert<decimal>(datensatz, "preisverlust_vkAkt_zu_vkMp"),
                               preisverlust_vkAkt_zu_VkNeu = _ErmittleWert<decimal>(datensatz, "preisverlust_vkAkt_zu_VkNeu"),
                               preisverlust_vkMp_zu_vkNeu = _ErmittleWert<decimal>(datensatz, "preisverlust_vkMp_zu_vkNeu"),
                               AnzahlPositionenInMpap = _ErmittleWert<int>(datensatz,"anzahlPositionenInMpap"),
                               IstEinzelnerMarktplatzAusgewaehlt = _ErmittleWert<bool>(datensatz,"IstEinzelnerMarktplatzAusgewaehlt"),
                               Status = ElementStatus.Original
                           };
            return mpap;
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// Turns the Ferg selection into SQL column names through the list definitions. Empty field
        /// names and names starting with "B:" are dropped, so a definition can contribute a table
        /// without adding a column.
        /// </summary>
        private IEnumerable<string> _ErmittleAnzeigeSpalten(IEnumerable<Ferg> fergListe, MppaListenDefinitionen mppaListenDefinition)
        {
            // ContainsKey guards the indexer, so a list reference without a definition is skipped
            // rather than looked up.
            var spalten = fergListe.Where(x => mppaListenDefinition.ContainsKey(x.ferg_listenreferenz)).Select(x => mppaListenDefinition[x.ferg_listenreferenz].Feldname).ToList();
            return spalten.Where(x => !string.IsNullOrEmpty(x) && !x.StartsWith("B:")).ToList();
        }

        /// <summary>
        /// Distinct keeps one entry per table even when several selected columns come from the same
        /// table, in order of first appearance.
        /// </summary>
        private List<string> _ErmittleTabellenListe(IEnumerable<Ferg> fergListe, MppaListenDefinitionen mppaListenDefinition)
        {
            return fergListe.Where(x => mppaListenDefinition.ContainsKey(x.ferg_listenreferenz)).Select(x => mppaListenDefinition[x.ferg_listenreferenz].Tabelle).Distinct().ToList();
        }

        /// <summary>
        /// Builds the join block in dependency order. For tables ["kond", "lief"] the output is
        /// agru, aaus, mapl, attr, kond, lief.
        /// </summary>
        private string _ErstellePlatzhalterJoin(List<string> tabellenListe)
        {
            // With no table needed, no join is emitted at all, including agru.
            if (!tabellenListe.Any())
            {
                return string.Empty;
            }

            tabellenListe = tabellenListe.Distinct().ToList();
            // Records which keys have already been emitted, so that base joins and attr added
            // ahead of time are not written twice.
            var gejointeTabellen = new List<string>();
            // These three are emitted first because later fragments reference agru and aaus
            // columns in their ON clauses. Templates and the image column also use agru and aaus.
            string strJoin = _HoleJoinWhenVorhanden("agru", gejointeTabellen);
            strJoin += _HoleJoinWhenVorhanden("aaus", gejointeTabellen);
            strJoin += _HoleJoinWhenVorhanden("mapl", gejointeTabellen);

            foreach (string tabelle in tabellenListe)
            {
                // Stkz and kond join on attr columns, so attr goes in immediately before the first
                // of them.
                if (tabelle.Equals("kond") || tabelle.Equals("stkz"))
                {
                    strJoin += _HoleJoinWhenVorhanden("attr", gejointeTabellen);
                }
                
                // Keys without a fragment in _Joins, or keys already emitted, add an empty string.
                strJoin += _HoleJoinWhenVorhanden(tabelle, gejointeTabellen);
            }
            
            return strJoin;
        }

        /// <summary>
        /// Emits a fragment at most once per statement build. The key is recorded as joined even
        /// when _Joins has no entry for it.
        /// </summary>
        protected string _HoleJoinWhenVorhanden(string key, List<string> gejointeTabellen)
        {
            if (gejointeTabellen.Contains(key))
            {
                return string.Empty;
            }

            gejointeTabellen.Add(key);
            return _HoleJoinWhenVorhanden(key);
        }

        /// <summary>
        /// Returns the stored LEFT JOIN text, or an empty string for a key that has none.
        /// </summary>
        protected string _HoleJoinWhenVorhanden(string key)
        {
            if (!_Joins.ContainsKey(key))
            {
                return string.Empty;
            }

            return _Joins[key];
        }

        /// <summary>
        /// A new dictionary is created on each call. Adding a joinable table means adding a
        /// fragment constant and its key here, using the same key that MppaListenDefinitionen
        /// reports as the Tabelle.
        /// </summary>
        private void _ErstelleJoins()
        {
            _Joins = new Dictionary<string, string>
                         {
                             {"agru", _AgruJoin},
                             {"aaus", _AausJoin},
                             {"grps", _GrpsJoin},
                             {"lief", _LiefJoin},
                             {"attr", _AttrJoin},
                             {"sais", _SaisJoin},
                             {"rvwp", _RvwpJoin},
                             {"stkz", _StkzJoin},
                             {"kond", _KondJoin},
                             {"mapl", _MaplJoin},
                             {"weit", _WeiteJoin},
                             {"farb", _FarbeJoin},
                             {"wgru", _WarenGruppeJoin},
                             {"trmk", _HandelsmarkeJoin},
                             {"matr", _MaterialJoin}
                         };
        }

        #endregion

        #region Für später

        protected override void _PruefeSchluesselFelder(MpaPreismodulArtikel element)
        {
            throw new NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(MpaPreismodulArtikel element)
        {
            throw new NotImplementedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(MpaPreismodulArtikel element)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Passes the positions statement, including its where placeholder, to the inherited filter
        /// routine together with the filter criteria.
        /// </summary>
        public override ObservableCollection<MpaPreismodulArtikel> HoleAlleFuerFilter(ServerParameter serverParameter, IList<global::GlobaleDefinitionen.Filterkriterium> filterkriterien)
        {
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectPositionen);
        }

        #endregion
    }
}
