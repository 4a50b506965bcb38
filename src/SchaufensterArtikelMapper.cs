/*
 * Loads read-only shop-window article rows for one client with a single SELECT and turns each row
 * into a SchaufensterArtikel marked as stored. No insert, update or delete statements are defined.
 * The key check does nothing, and both parameter-list builders return null. The column aliases in
 * the query must match the names read in ErzeugeDatenObjektAus.
 */
using System.Data;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
	public class SchaufensterArtikelMapper : DatenMapper<SchaufensterArtikel>, ISchaufensterArtikelMapper
	{
		protected override void _PruefeSchluesselFelder(SchaufensterArtikel element)
		{
			// Nicht benötigt bei Read-Only.
		}

		public override SchaufensterArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			SchaufensterArtikel result = new SchaufensterArtikel();

			// Each name passed here is an alias from _SqlSelectAlle, so renaming only one side
			// breaks the lookup.
			result.Artikelnummer = this._ErmittleWert<string>(datensatz, "Artikelnummer");
			result.Hersteller = this._ErmittleWert<string>(datensatz, "Hersteller");
			result.Herstellerartikelnr = this._ErmittleWert<string>(datensatz, "Herstellerartikelnr");
			result.Modell = this._ErmittleWert<string>(datensatz, "Modell");
			result.Saison = this._ErmittleWert<string>(datensatz, "Saison");
			result.Bildname = this._ErmittleWert<string>(datensatz, "Bildname");
			result.EkNetto = this._ErmittleWert<decimal>(datensatz, "EkNetto");
			result.VkBrutto = this._ErmittleWert<decimal>(datensatz, "VkBrutto");
			// Umsatz is filled from the summed abes_m_verkauft column.
			result.Umsatz = this._ErmittleWert<decimal>(datensatz, "Umsatz");
			result.Dispo = this._ErmittleWert<decimal>(datensatz, "Dispo");
			result.Bestand = this._ErmittleWert<decimal>(datensatz, "Bestand");
			// Marks the object as loaded from the database rather than new.
			result.Status = ElementStatus.Gespeichert;

			return result;
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
			// For each article group and variant, picks the purchase-price row whose arek_ab falls
			// on the latest day not after today, and among rows on that day the one with the
			// lowest arek_pos_ref. For example, with rows on days D1 < D2 ≤ today and pos_ref 3
			// and 5 on D2, pos_ref 3 is chosen. The sales price must match that row's pos_ref and
			// date, with arvk_key_fili = 0. Stock rows are left-joined and summed per group. Only
			// undeleted groups that are flagged as shop-window articles, or that have an attr row
			// with a positive image id, are listed.
			this._SqlSelectAlle = @"
SELECT agru_anr AS Artikelnummer, lief_kurz AS Hersteller, aaus_lianr AS Herstellerartikelnr,
       agru_libez AS Modell, sais_bez AS Saison, aaus_bild_name as Bildname,
       arek_netto as EkNetto, arvk_vk_akt as VkBrutto, SUM(abes_m_bestand) as Bestand, SUM(abes_m_verkauft) as Umsatz, SUM(abes_m_dispo) as Dispo
  FROM dbo.agru
  JOIN dbo.lief ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief
  JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru
  JOIN dbo.sais ON sais_mandant = agru_mandant AND sais_key_saison = agru_key_saison
  JOIN dbo.arek 
    ON arek_mandant  = agru_mandant
   AND arek_key_agru = agru_key_agru  
   AND arek_key_aaus = aaus_key_aaus
   AND arek_pos_ref  = (SELECT MIN(B.arek_pos_ref) FROM dbo.arek B
                         WHERE B.arek_mandant  = agru_mandant
						   AND B.arek_key_agru = agru_key_agru
						   AND B.arek_key_aaus = aaus_key_aaus
                           AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
                                                         FROM dbo.arek 
                                                        WHERE arek_mandant  = agru_mandant 
                                                          AND arek_key_agru = agru_key_agru
                                                          AND arek_key_aaus = aaus_key_aaus
                                                          AND arek_ab      <= GETDATE())) = 0)
   AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
								 FROM dbo.arek 
							    WHERE arek_mandant  = agru_mandant 
                                  AND arek_key_agru = agru_key_agru
                                  AND arek_key_aaus = aaus_key_aaus
                                  AND arek_ab      <= GETDATE())) = 0	
  JOIN dbo.arvk
    ON arvk_mandant  = agru_mandant
   AND arvk_key_agru = agru_key_agru  
   AND arvk_key_aaus = aaus_key_aaus
   AND arvk_key_fili = 0
   AND arvk_pos_ref  = arek_pos_ref
   AND arvk_ab       = arek_ab 
  LEFT JOIN dbo.abes 
    ON abes_mandant  = agru_mandant
   AND abes_key_agru = agru_key_agru
   AND abes_key_aaus = aaus_key_aaus
 WHERE agru_mandant = @Mandant
   AND agru_deldat IS NULL
   AND ((agru_schaufensterartikel = 1)
     OR (EXISTS (SELECT attr_mandant FROM dbo.attr WHERE attr_mandant = agru_mandant AND attr_key_agru = agru_key_agru AND ISNULL(attr_bild_id, 0) > 0)))
 GROUP BY agru_anr, lief_kurz, aaus_lianr, agru_libez, sais_bez, aaus_bild_name, arek_netto, arvk_vk_akt";
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(SchaufensterArtikel element)
		{
			// Null because this read-only mapper has no delete statement.
			return null;
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(SchaufensterArtikel element)
		{
			return null;
		}
	}
}
