/*
 * Loads the article list of one price action for a report, one row per article variant, branch and
 * size. A caller passes the client, the action key and an optional ORDER BY clause. The clause is
 * checked against a strict pattern and spliced into the SELECT text, and the other two values
 * travel as parameters. Each result row becomes a PmaArtikellisteReportPosition through
 * ErzeugeDatenObjektAus. Only a select statement is defined, and the save and delete hooks return
 * nothing.
 */
namespace ElvoNex.Datenzugriff
{
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Text.RegularExpressions;
    using global::GlobaleDefinitionen;

    public class PmaArtikellisteReportMapper : DatenMapper<PmaArtikellisteReportPosition>, IPmaArtikellisteReportMapper
    {
        public ObservableCollection<PmaArtikellisteReportPosition> HoleArtikellistenFuer(ServerParameter serverParameter, int aktion, string sortierung)
        {
            var sqlStatement = _ErstelleSelectStatement(sortierung);
            var parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Aktion", aktion)
            };
            var artikelListen = _FuehreSqlStatementAus(serverParameter, parameterListe, sqlStatement);
            return artikelListen;
        }

        /// <summary>
        /// One sort item: a bracketed name, a double-quoted name or a plain identifier, optionally
        /// dotted into several parts, or a bare column number, each optionally followed by ASC or
        /// DESC.
        /// </summary>
        private const string _SortierungsElement =
            @"(?:(?:\[[^\]]+\]|""[^""]+""|[A-Za-z_][A-Za-z0-9_]*)(?:\.(?:\[[^\]]+\]|""[^""]+""|[A-Za-z_][A-Za-z0-9_]*))*|[0-9]+)(?:\s+(?:ASC|DESC))?";

        /// <summary>
        /// Anchored at both ends, so the entire text must be ORDER BY plus a comma-separated item
        /// list. For example, "order by agru_anr desc, 2" matches, while text with a semicolon,
        /// parentheses or a second keyword does not.
        /// </summary>
        private static readonly Regex _SortierungMuster = new Regex(
            @"^\s*ORDER\s+BY\s+" + _SortierungsElement + @"(?:\s*,\s*" + _SortierungsElement + @")*\s*$",
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private string _ErstelleSelectStatement(string sortierung)
        {
            // A null or empty sort falls back to the article number.
            if (string.IsNullOrEmpty(sortierung)) sortierung = "ORDER BY agru_anr";
            // Only text that passes the pattern reaches the SQL string, because it is concatenated
            // into the statement, not passed as a parameter.
            if (!_SortierungMuster.IsMatch(sortierung)) throw new System.ArgumentException("Ungültige Sortierung.", "sortierung");
            // The placeholder sits at the very end of _SqlSelectAlle, so the clause is appended
            // after the WHERE conditions.
            return _SqlSelectAlle.Replace("<<PlatzhalterOrderBy>>", sortierung);     
        }

        /// <summary>
        /// Left empty because this report has no keys of its own to check.
        /// </summary>
        protected override void _PruefeSchluesselFelder(PmaArtikellisteReportPosition element)
        {
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // DISTINCT removes rows that match exactly. The arek join picks one purchase-price
            // date: the latest arek_ab on or before pmak_von, or the earliest date if none is that
            // old. Within that date it picks the smallest arek_pos_ref at or above the size's
            // grps_pos_ref. arvk then takes the sales price for that date and position. Among
            // branch 0 and the position's branch it uses the larger branch key, so a
            // branch-specific row is preferred. When pmap_key_fili is 0, the abes condition
            // compares abes_key_fili with itself, so stock rows of every branch join.
            _SqlSelectAlle = @"
SELECT DISTINCT   
       agru_key_Agru AS KeyAgru, 
	   aaus_key_aaus AS KeyAaus, 
	   agru_anr AS ArtikelNr, 
	   agru_matchcode AS IdentNr, 
	   aaus_bild_name AS Bildname, 
	   aaus_lianr as LiefArtikelNr,
	   agru_libez as Modell,  
	   pmak_memo AS	Bemerkung, 
	   lief_lief AS LieferantenNr, 
	   lief_kurz AS Lieferant, 
       fili_fili AS FilialNr,
       fili_kurz AS Filiale,
       pmap_pos_ref AS PosRef, 
       grps_druck AS Groesse,
       arvk_vk_akt AS AlterPreis,
       pmap_vk_neu AS NeuerPreis,
       ISNULL(abes_m_bestand, 0) AS Menge,
	   farb_farbe AS Farbe, 
	   farb_bez AS FarbBez,        
	   weit_weite AS Weite, 
	   weit_bez AS WeiteBez,
	   trmk_trademark AS Handelmarke,
       trmk_Bez AS HandelmarkeBez,
	   erle_erlebnis AS Erlebnis,  
       erle_bez AS ErlebnisBez,  
	   sais_saison AS Saison, 
	   sais_bez AS SaisonBez,
       wgru_warengrp AS Warengruppe,
       pmap_key_pmap AS LaufendeNr

FROM dbo.pmap
JOIN dbo.pmak ON pmak_mandant = pmap_mandant AND pmak_key_pmak = pmap_key_pmak
JOIN dbo.agru ON agru_mandant = pmap_mandant AND agru_key_agru = pmap_key_agru 
JOIN dbo.aaus ON aaus_mandant = pmap_mandant AND aaus_key_agru = pmap_key_agru AND aaus_key_aaus = pmap_key_aaus 
JOIN dbo.fili ON fili_mandant = pmap_mandant AND fili_key_fili = pmap_key_fili
JOIN dbo.lief ON lief_mandant = pmap_mandant AND lief_key_lief = agru_key_lief 
LEFT JOIN dbo.grps ON grps_mandant = pmap_mandant AND grps_gg = agru_gg AND grps_pos_ref = pmap_pos_ref
LEFT JOIN dbo.wgru ON wgru_warengrp = agru_warengrp AND wgru_mandant = pmap_mandant
LEFT OUTER JOIN dbo.sais ON sais_key_saison = agru_key_saison AND sais_mandant = pmap_mandant
LEFT OUTER JOIN dbo.farb ON farb_farbe = aaus_farbe AND farb_mandant = pmap_mandant 
LEFT OUTER JOIN dbo.trmk ON trmk_trademark = agru_trademark AND trmk_mandant = pmap_mandant 
LEFT OUTER JOIN dbo.erle ON erle_erlebnis=agru_erlebnis AND erle_mandant = pmap_mandant 
LEFT OUTER JOIN dbo.weit ON weit_weite = aaus_weite AND weit_mandant = pmap_mandant  
LEFT JOIN dbo.arek e1
   ON e1.arek_mandant  = pmap_mandant
   AND e1.arek_key_agru = pmap_key_agru
   AND e1.arek_key_aaus = pmap_key_aaus
   AND e1.arek_pos_ref  = (SELECT MIN(e2.arek_pos_ref) 
                          FROM dbo.arek e2
                          WHERE e2.arek_mandant = pmap_mandant
                            AND e2.arek_key_agru = pmap_key_agru
                            AND e2.arek_key_aaus = pmap_key_aaus
                            AND e2.arek_pos_ref  >= grps_pos_ref
                            AND e2.arek_ab       =  e1.arek_ab)
   AND e1.arek_ab       =  ISNULL((SELECT MAX(arek_ab) 
						           FROM dbo.arek e3
						           WHERE e3.arek_mandant  = pmap_mandant
					  	             AND e3.arek_key_agru = pmap_key_agru
						             AND e3.arek_key_aaus = pmap_key_aaus
						             AND e3.arek_ab <= pmak_von),
						                                    (SELECT MIN(arek_ab) 
						                                     FROM dbo.arek e4
						                                     WHERE e4.arek_mandant  = pmap_mandant
						 	                                   AND e4.arek_key_agru = pmap_key_agru
							                                   AND e4.arek_key_aaus = pmap_key_aaus))
  LEFT JOIN dbo.arvk v1
    ON v1.arvk_mandant  = pmap_mandant
   AND v1.arvk_key_agru = pmap_key_agru
   AND v1.arvk_key_aaus = pmap_key_aaus
   AND v1.arvk_pos_ref  = arek_pos_ref
   AND v1.arvk_ab = e1.arek_ab
   AND v1.arvk_key_fili = (SELECT MAX(arvk_key_fili) 
                          FROM dbo.arvk v2
                         WHERE v2.arvk_mandant  =  pmap_mandant
                           AND v2.arvk_key_agru =  pmap_key_agru
                           AND v2.arvk_key_aaus =  pmap_key_aaus
                           AND v2.arvk_key_fili IN (0, pmap_key_fili)
                           AND v2.arvk_ab       = e1.arek_ab)
  LEFT JOIN dbo.abes ON abes_mandant = pmap_mandant 
                    AND abes_key_agru = pmap_key_agru 
                    AND abes_key_aaus = pmap_key_aaus 
                    AND abes_key_fili = CASE WHEN pmap_key_fili = 0 THEN abes_key_fili ELSE pmap_key_fili END
                    AND abes_pos_ref = pmap_pos_ref
WHERE pmap_mandant = @Mandant
  AND pmap_key_pmak = @Aktion
  AND pmap_deldat IS NULL
  AND agru_deldat IS NULL 
  AND agru_deleditor IS NULL 
 <<PlatzhalterOrderBy>>";
        }

        /// <summary>
        /// Columns are read by the aliases defined in _SqlSelectAlle, so renaming an alias there
        /// requires the same change here.
        /// </summary>
        public override PmaArtikellisteReportPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var position = new PmaArtikellisteReportPosition();
            position.KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru");
            position.KeyAaus = _ErmittleWert<byte>(datensatz, "KeyAaus");
            position.ArtikelNr = _ErmittleWert<string>(datensatz, "ArtikelNr");
            position.IdentNr = _ErmittleWert<int>(datensatz, "IdentNr");
            position.LiefArtikelNr = _ErmittleWert<string>(datensatz, "LiefArtikelNr");
            position.Modell = _ErmittleWert<string>(datensatz, "Modell");
            position.Bemerkung = _ErmittleWert<string>(datensatz, "Bemerkung");
            // LieferantenNr, FilialNr and Menge are read as decimal and cast to int, which drops
            // any fractional part.
            position.LieferantenNr = (int)_ErmittleWert<decimal>(datensatz, "LieferantenNr");
            position.Lieferant = _ErmittleWert<string>(datensatz, "Lieferant");
            position.FilialNr = (int)_ErmittleWert<decimal>(datensatz, "FilialNr");
            position.Filiale = _ErmittleWert<string>(datensatz, "Filiale");
            position.AlterPreis = _ErmittleWert<decimal>(datensatz, "AlterPreis");
            position.NeuerPreis = _ErmittleWert<decimal>(datensatz, "NeuerPreis");
            // Menge is 0 rather than null when no abes row matched, because the SELECT wraps it in
            // ISNULL.
            position.Menge = (int)_ErmittleWert<decimal>(datensatz, "Menge");
            position.Farbe = _ErmittleWert<string>(datensatz, "Farbe");
            position.FarbBez = _ErmittleWert<string>(datensatz, "FarbBez");
            position.Weite = _ErmittleWert<string>(datensatz, "Weite");
            position.WeiteBez = _ErmittleWert<string>(datensatz, "WeiteBez");
            position.Handelmarke = _ErmittleWert<string>(datensatz, "Handelmarke");
            position.HandelmarkeBez = _ErmittleWert<string>(datensatz, "HandelmarkeBez");
            position.Erlebnis = _ErmittleWert<string>(datensatz, "Erlebnis");
            position.ErlebnisBez = _ErmittleWert<string>(datensatz, "ErlebnisBez");
            position.Saison = _ErmittleWert<byte>(datensatz, "Saison");
            position.SaisonBez= _ErmittleWert<string>(datensatz, "SaisonBez");
            position.Warengruppe = _ErmittleWert<string>(datensatz, "Warengruppe");
            position.LaufendeNr = _ErmittleWert<int>(datensatz, "LaufendeNr");
            position.Bildname = _ErmittleWert<string>(datensatz, "Bildname");
            // Freshly loaded positions are marked as unchanged.
            position.Status = ElementStatus.NichtBearbeitet;
            return position;
        }

        /// <summary>
        /// No delete statement is defined for this mapper, so no parameters are built.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(PmaArtikellisteReportPosition element)
        {
            return null;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(PmaArtikellisteReportPosition element)
        {
            return null;
        }
    }
}
