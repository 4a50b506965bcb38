CREATE PROCEDURE dbo.SWR_MANUELLEARTIKELFUEREXPORT @Mandant tinyint, @LetztesExportDatum datetime AS
-- The manual (not EDI-imported) articles of the client changed since the last export, one row
-- per size with an EAN, sorted by article and variant.
SELECT agru_key_agru AS AGRU_KEY_AGRU, aaus_key_aaus AS AAUS_KEY_AAUS,
       agru_fedas AS AGRU_FEDAS, agru_trademark AS AGRU_TRADEMARK, agru_fkat AS AGRU_FKAT, agru_ferl AS AGRU_FERL,
       agru_fhpt AS AGRU_FHPT, agru_funt AS AGRU_FUNT, agru_warengrp AS AGRU_WARENGRP, agru_libez AS AGRU_LIBEZ,
       aaus_lianr AS AAUS_LIANR, aaus_sohle AS SOHL_SOHLE, agru_erlebnis AS ERLE_ERLEBNIS, aaus_absa AS ABSA_ABSA,
       aaus_futter AS FUTT_FUTTER, aaus_weite AS WEIT_WEITE, aaus_form AS FORM_FORM, aaus_farbe AS FARB_FARBE,
       aaus_matr AS MATR_MATR, agru_branche AS BRAN_BRANCHE, sais_saison AS SAIS_SAISON, aaus_herst_anr AS AAUS_HERST_ANR,
       sais_jzkz AS SAIS_JZKZ, sais_von AS SAIS_VON, lief_kurz AS HERSTELLER, grga_gg_herkunft AS GRGA_GG_HERKUNFT,
       farb_bez AS FARB_BEZ, agru_memo AS AGRU_MEMO, aaus_lagerplatz AS AAUS_LAGERPLATZ, matr_bez AS MATR_BEZ,
       aaus_bild_name AS AAUS_BILD_NAME, mans_vertriebskundennr AS MANS_VERTRIEBSKUNDENNR, mans_hauswaer AS MANS_HAUSWAER,
       ISNULL((SELECT TOP 1 mwst_proz FROM dbo.mwst WHERE mwst_mandant = agru_mandant AND mwst_key_mwkz = agru_key_mwkz
                AND mwst_ab <= GETDATE() ORDER BY mwst_ab DESC), 0) AS MWST_PROZ,
       aean_ean13 AS AEAN_EAN13, aean_originalgroesse AS AEAN_ORIGINALGROESSE,
       ISNULL((SELECT TOP 1 arek_brutto FROM dbo.arek WHERE arek_mandant = aean_mandant AND arek_key_agru = aean_key_agru
                AND arek_key_aaus = aean_key_aaus AND arek_pos_ref = aean_pos_ref AND arek_ab <= GETDATE() ORDER BY arek_ab DESC), 0) AS EK_BRUTTO,
       ISNULL((SELECT TOP 1 arvk_vk_soll FROM dbo.arvk WHERE arvk_mandant = aean_mandant AND arvk_key_agru = aean_key_agru
                AND arvk_key_aaus = aean_key_aaus AND arvk_key_fili = 0 AND arvk_pos_ref = aean_pos_ref AND arvk_ab <= GETDATE()
                ORDER BY arvk_ab DESC), 0) AS VK_SOLL
  FROM dbo.agru
  JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru
  JOIN dbo.aean ON aean_mandant = aaus_mandant AND aean_key_agru = aaus_key_agru AND aean_key_aaus = aaus_key_aaus
  JOIN dbo.mans ON mans_mandant = agru_mandant
  LEFT JOIN dbo.sais ON sais_mandant = agru_mandant AND sais_key_saison = agru_key_saison
  LEFT JOIN dbo.lief ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief
  LEFT JOIN dbo.grga ON grga_mandant = agru_mandant AND grga_gg = agru_gg
  LEFT JOIN dbo.farb ON farb_mandant = aaus_mandant AND farb_farbe = aaus_farbe
  LEFT JOIN dbo.matr ON matr_mandant = aaus_mandant AND matr_matr = aaus_matr
 WHERE agru_mandant = @Mandant
   AND agru_deldat IS NULL
   AND ISNULL(agru_edi_artikel, 0) = 0
   AND (@LetztesExportDatum IS NULL OR agru_editdat >= @LetztesExportDatum)
 ORDER BY agru_key_agru, aaus_key_aaus, aean_pos_ref
