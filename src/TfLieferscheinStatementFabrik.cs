/*
 * Supplies SQL Server statement text and runs no query itself. Every statement filters on the
 * @Mandant parameter and keeps <<Platzhalter...>> markers, which the caller must replace with
 * extra fields, joins, conditions or grouping before execution.
 * HoleLieferscheineFuerTransferUebersicht is the one path with a row cap:
 * _PasseSelectFuerFeldnamenAn formats a TOP count into the select list, and the fixed FROM part is
 * appended behind it. HoleTempTabFuerLsbp returns a batch that fills a temporary table, leaves
 * room for another statement and then drops the table.
 */
namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Diese Klasse ermöglicht den Zugriff auf die SQL Statements, die für das Holen der Daten 
    /// für die Datenmapper nötigt sind. 
    /// </summary>
    public static class TfLieferscheinStatementFabrik
    {
        /// <summary>
        /// Row cap for the overview statement: used as the fixed TOP count when mitBilder is true,
        /// and passed as the fallback argument to the configuration read otherwise.
        /// </summary>
        private const int _MaximaleAnzahlErgebnisse = 2000;

        private const string _Feldnameliste
           = @"
   SELECT DISTINCT 
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name ";

        /// <summary>
        /// Composite format string whose {0} receives the row count; because the text passes
        /// through string.Format, any literal brace added here must be doubled, or Format throws a
        /// FormatException.
        /// </summary>
        private const string _FeldnamelisteFuerUebersicht
            = @"
   SELECT DISTINCT TOP {0} 
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name ";

        private const string _Feldnamen
            = @"
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name ";

        /// <summary>
        /// Fixed FROM, join and WHERE part appended behind the capped select list. It opens with
        /// &lt;&lt;PlatzhalterFelder&gt;&gt;, and the list before it ends on aaus_bild_name with no
        /// trailing comma, so substituted columns must start with a comma. fili is joined twice, as
        /// von on lsbp_key_fili_von and as an on lsbp_key_fili_an, so its columns need those
        /// aliases. agru_deldat IS NULL also passes lsbp rows without a matching agru, because the
        /// LEFT JOIN leaves that column NULL; the test removes just rows whose agru has a non-null
        /// agru_deldat. &lt;&lt;PlatzhalterWhere&gt;&gt; follows AND directly and must be a
        /// complete condition.
        /// </summary>
        private const string _SqlSelectLieferscheinOhneFeldname
         = @"
<<PlatzhalterFelder>>
     FROM dbo.lsbp
	 LEFT JOIN dbo.lsbk ON lsbk_mandant = lsbp_mandant 
					   AND lsbk_key_lsbk = lsbp_key_lsbk
     LEFT JOIN dbo.aaus ON aaus_mandant = lsbp_mandant 
                       AND aaus_key_aaus = lsbp_key_aaus  
                       AND aaus_key_agru = lsbp_key_agru
     LEFT JOIN dbo.agru ON agru_mandant = lsbp_mandant 
                       AND agru_key_agru = lsbp_key_agru
     LEFT JOIN dbo.lief ON lief_mandant = lsbp_mandant 
                       AND lief_key_lief = agru_key_lief
     LEFT JOIN dbo.lage ON lage_mandant    = aaus_mandant 
                       AND lage_lagerplatz = aaus_lagerplatz
     LEFT JOIN dbo.fili von ON von.fili_mandant = lsbp_mandant 
                           AND von.fili_key_fili = lsbp_key_fili_von
     LEFT JOIN dbo.fili an ON an.fili_mandant = lsbp_mandant 
                          AND an.fili_key_fili = lsbp_key_fili_an
     LEFT JOIN dbo.grps ON grps_mandant = lsbp_mandant 
                       AND grps_gg = agru_gg
                       AND grps_pos_ref = lsbp_pos_ref
<<PlatzhalterJoins>>
    WHERE lsbp_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
<<PlatzhalterGroupBy>>
";

        /// <summary>
        /// Returns the capped select list followed by _SqlSelectLieferscheinOhneFeldname, with its
        /// four placeholders (Felder, Joins, Where, GroupBy) left for the caller. mitBilder changes
        /// only the TOP count; aaus_bild_name is selected in both cases.
        /// </summary>
        public static string HoleLieferscheineFuerTransferUebersicht(bool mitBilder)
        {
            return _PasseSelectFuerFeldnamenAn(mitBilder) + _SqlSelectLieferscheinOhneFeldname;
        }

        private static string _PasseSelectFuerFeldnamenAn(bool mitBilder)
        {
            // With mitBilder the constant 2000 is used and the configuration is not read.
            // Otherwise the value under AnzahlErgebnisse[Transfers] is read, with 2000 as the
            // fallback argument. Example: mitBilder false and a Lies result of 500 give SELECT
            // DISTINCT TOP 500.
            var anzahlErgebnisse = mitBilder
                ? _MaximaleAnzahlErgebnisse
                : Konfigurations.Manager.KonfigurationsManager.Lies("AnzahlErgebnisse[Transfers]", _MaximaleAnzahlErgebnisse);
            // Nothing bounds the count here, so a Lies result of 0 is written as TOP 0 and the
            // query returns no rows.
            return string.Format(_FeldnamelisteFuerUebersicht, anzahlErgebnisse);
        }

        /// <summary>
        /// Returns one batch: filtered lsbp rows are copied into #templsbp, the statement replacing
        /// &lt;&lt;PlatzhalterSqlSelectTransferPositionen&gt;&gt; runs next, and the table is
        /// dropped last, so that statement has to read #templsbp inside this batch.
        /// </summary>
        public static string HoleTempTabFuerLsbp()
        {
            // Only the fourteen listed lsbp columns are copied, so an inserted query cannot read
            // any other lsbp column from #templsbp. SELECT INTO fails if #templsbp already exists
            // on the connection, and the closing DROP is what lets the batch run again there.
            const string statement = @"
SELECT lsbp_mandant, lsbp_key_lsbk, lsbp_key_agru, lsbp_key_aaus, lsbp_key_fili_von, lsbp_key_fili_an, lsbp_pos_ref,
       lsbp_bkor_nummer, lsbp_anlageeditor, lsbp_ls_artikel, lsbp_editdat, lsbp_anlagedatum, lsbp_menge_offen, lsbp_menge
 INTO #templsbp
 FROM dbo.lsbp
WHERE lsbp_mandant = @Mandant
  AND <<PlatzhalterWhere>>

<<PlatzhalterSqlSelectTransferPositionen>>

DROP TABLE #templsbp
";

            return statement;
        }

        #region ---------- Statements für Ladescreens

        /// <summary>
        /// Drives from lage, so a lage row appears even without aaus or open lsbp data.
        /// lsbp_menge_offen &gt; 0 sits in the ON clause, so it only blanks the lsbp, grps and fili
        /// columns instead of dropping the row. &lt;&lt;PlatzhalterFilialfilter&gt;&gt; directly
        /// extends that ON clause, so its text must be empty or continue it, e.g. starting with
        /// AND. Like the three fields below, this field is public static and not readonly, so an
        /// assignment anywhere changes it for every later reader.
        /// </summary>
        public static string SqlSelectLagerplatz = @"
   SELECT DISTINCT 
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name 
<<PlatzhalterFelder>>
     FROM dbo.lage
     LEFT JOIN dbo.aaus ON aaus_mandant = lage_mandant 
                       AND aaus_lagerplatz = lage_lagerplatz
	 LEFT JOIN dbo.agru ON agru_mandant = lage_mandant 
                       AND agru_key_agru = aaus_key_agru
     LEFT JOIN dbo.lief ON lief_mandant = lage_mandant 
                       AND lief_key_lief = agru_key_lief
     LEFT JOIN dbo.lsbp ON lsbp_mandant = lage_mandant 
                       AND lsbp_key_agru = aaus_key_agru 
                       AND lsbp_key_aaus = aaus_key_aaus
                       AND lsbp_menge_offen > 0
<<PlatzhalterFilialfilter>>
     LEFT JOIN dbo.grps ON grps_mandant = agru_mandant 
                       AND grps_gg = agru_gg
                       AND grps_pos_ref = lsbp_pos_ref
     LEFT JOIN dbo.fili von ON von.fili_mandant = lage_mandant 
                           AND von.fili_key_fili = lsbp_key_fili_von
     LEFT JOIN dbo.fili an ON an.fili_mandant = lage_mandant 
                          AND an.fili_key_fili = lsbp_key_fili_an
<<PlatzhalterJoins>>
    WHERE lage_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
";

        /// <summary>
        /// Drives from agru, so agru_deldat IS NULL removes every row with a non-null agru_deldat,
        /// and no unmatched join can pass it. &lt;&lt;PlatzhalterJoins&gt;&gt; sits before the lsbp
        /// join, so joins inserted there may refer only to agru, aaus, lage and lief, not to lsbp,
        /// grps, von or an. The lsbp ON clause and &lt;&lt;PlatzhalterFilialfilter&gt;&gt; work as
        /// in SqlSelectLagerplatz.
        /// </summary>
        public static string SqlSelectArtikel = @"
   SELECT DISTINCT 
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name 
<<PlatzhalterFelder>>
  FROM dbo.agru
     LEFT JOIN dbo.aaus ON aaus_mandant = agru_mandant 
                       AND agru_key_agru = aaus_key_agru
	 LEFT JOIN dbo.lage ON lage_mandant = agru_mandant 
                       AND aaus_lagerplatz = lage_lagerplatz
     LEFT JOIN dbo.lief ON lief_mandant = agru_mandant 
                       AND lief_key_lief = agru_key_lief
<<PlatzhalterJoins>>
     LEFT JOIN dbo.lsbp ON lsbp_mandant = agru_mandant 
                       AND lsbp_key_agru = aaus_key_agru 
                       AND lsbp_key_aaus = aaus_key_aaus
                       AND lsbp_menge_offen > 0
<<PlatzhalterFilialfilter>>
     LEFT JOIN dbo.grps ON grps_mandant = agru_mandant 
                       AND grps_gg = agru_gg
                       AND grps_pos_ref = lsbp_pos_ref
     LEFT JOIN dbo.fili von ON von.fili_mandant = agru_mandant 
                           AND von.fili_key_fili = lsbp_key_fili_von
     LEFT JOIN dbo.fili an ON an.fili_mandant = agru_mandant 
                          AND an.fili_key_fili = lsbp_key_fili_an
    WHERE agru_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
";

        /// <summary>
        /// Same FROM, join and WHERE text as _SqlSelectLieferscheinOhneFeldname, behind a fixed
        /// select list without TOP. The two are separate strings, so an edit to one does not reach
        /// the other. Driving from lsbp, it is not limited to lsbp_menge_offen &gt; 0 as the lage
        /// and agru variants are, and it has &lt;&lt;PlatzhalterGroupBy&gt;&gt; but no
        /// &lt;&lt;PlatzhalterFilialfilter&gt;&gt;.
        /// </summary>
        public static string SqlSelectLieferschein = @"
   SELECT DISTINCT 
          agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          agru_libez AS Modell,
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an,
          lsbp_pos_ref, grps_druck AS Groesse ,
          von.fili_fili AS vonFili, von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, an.fili_kurz AS anFiliBez, aaus_bild_name 
<<PlatzhalterFelder>>
     FROM dbo.lsbp
	 LEFT JOIN dbo.lsbk ON lsbk_mandant = lsbp_mandant 
					   AND lsbk_key_lsbk = lsbp_key_lsbk
     LEFT JOIN dbo.aaus ON aaus_mandant = lsbp_mandant 
                       AND aaus_key_aaus = lsbp_key_aaus  
                       AND aaus_key_agru = lsbp_key_agru
     LEFT JOIN dbo.agru ON agru_mandant = lsbp_mandant 
                       AND agru_key_agru = lsbp_key_agru
     LEFT JOIN dbo.lief ON lief_mandant = lsbp_mandant 
                       AND lief_key_lief = agru_key_lief
     LEFT JOIN dbo.lage ON lage_mandant    = aaus_mandant 
                       AND lage_lagerplatz = aaus_lagerplatz
     LEFT JOIN dbo.fili von ON von.fili_mandant = lsbp_mandant 
                           AND von.fili_key_fili = lsbp_key_fili_von
     LEFT JOIN dbo.fili an ON an.fili_mandant = lsbp_mandant 
                          AND an.fili_key_fili = lsbp_key_fili_an
     LEFT JOIN dbo.grps ON grps_mandant = lsbp_mandant 
                       AND grps_gg = agru_gg
                       AND grps_pos_ref = lsbp_pos_ref
<<PlatzhalterJoins>>
    WHERE lsbp_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
<<PlatzhalterGroupBy>>
";

        /// <summary>
        /// Groups by every plain column, so rows for one agru/aaus key, Lieferschein and fili pair
        /// that differ only in lsbp_pos_ref and quantities merge: lsbp_menge 2 and 3 give 5. A
        /// plain column added to the select list must also go into GROUP BY. None of the fixed
        /// joins supplies bkor, benu or arvk, so &lt;&lt;PlatzhalterJoins&gt;&gt; must supply them
        /// for bkor_budat, bkor_buchart, benu_login and arvk_vk_akt to resolve. Tage is the largest
        /// day count from lsbp_editdat to bkor_budat in the group, e.g. 3 when bkor_budat is three
        /// days later.
        /// </summary>
        public static string SqlSelectTransferCsvExport = @"
   SELECT DISTINCT agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz,
          lsbp_ls_artikel AS Lieferschein,                                                                                                     
          lsbp_key_lsbk, 
          lsbp_key_fili_von, 
          lsbp_key_fili_an,
          von.fili_fili AS vonFili, 
          von.fili_kurz AS vonFiliBez,
          an.fili_fili AS anFili, 
          an.fili_kurz AS anFiliBez, 
          aaus_bild_name,
          lsbk_ls_benutzer,
          MAX(bkor_budat) AS bkor_budat,
		  MAX(bkor_buchart) AS bkor_buchart,
          benu_login, 
          arvk_vk_akt,
          SUM(lsbp_menge_offen) AS lsbp_menge_offen,
          SUM(lsbp_menge) AS lsbp_menge,
          MAX(DATEDIFF(dd, lsbp_editdat, bkor_budat)) AS Tage
     FROM dbo.lsbp
	 LEFT JOIN dbo.lsbk ON lsbk_mandant = lsbp_mandant 
					   AND lsbk_key_lsbk = lsbp_key_lsbk
     LEFT JOIN dbo.aaus ON aaus_mandant = lsbp_mandant 
                       AND aaus_key_aaus = lsbp_key_aaus  
                       AND aaus_key_agru = lsbp_key_agru
     LEFT JOIN dbo.agru ON agru_mandant = lsbp_mandant 
                       AND agru_key_agru = lsbp_key_agru
     LEFT JOIN dbo.lief ON lief_mandant = lsbp_mandant 
                       AND lief_key_lief = agru_key_lief
     LEFT JOIN dbo.lage ON lage_mandant    = aaus_mandant 
                       AND lage_lagerplatz = aaus_lagerplatz
     LEFT JOIN dbo.fili von ON von.fili_mandant = lsbp_mandant 
                           AND von.fili_key_fili = lsbp_key_fili_von
     LEFT JOIN dbo.fili an ON an.fili_mandant = lsbp_mandant 
                          AND an.fili_key_fili = lsbp_key_fili_an
<<PlatzhalterJoins>>
    WHERE lsbp_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
GROUP BY agru_mandant, agru_anr, lief_kurz, aaus_lianr, agru_key_agru, aaus_key_aaus, lage_lagerplatz,
          lsbp_ls_artikel, lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an, 
          von.fili_fili, von.fili_kurz, an.fili_fili, an.fili_kurz, aaus_bild_name ,lsbk_ls_benutzer,
		  benu_login, arvk_vk_akt
";


        #endregion

    }

}
