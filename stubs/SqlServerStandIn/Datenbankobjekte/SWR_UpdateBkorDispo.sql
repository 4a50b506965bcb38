CREATE PROCEDURE dbo.SWR_UpdateBkorDispo @Mandant tinyint, @KeyAgru int, @KeyAaus tinyint, @DispoAktualisieren bit, @Etiketten bit, @Karteikarte bit, @Editor smallint AS
-- Carries the current data of the article (agru, aaus) onto its dispo bookings (bestandsart 'D');
-- @KeyAaus 0 stands for all executions. Label and record-card printing has no table here.
IF @DispoAktualisieren = 1
  UPDATE b
     SET bkor_anr = agru_anr, bkor_libez = agru_libez, bkor_key_lief = agru_key_lief, bkor_key_saison_agru = agru_key_saison,
         bkor_warengrp = agru_warengrp, bkor_gg = agru_gg, bkor_risiko = agru_risiko, bkor_branche = agru_branche,
         bkor_erlebnis = agru_erlebnis, bkor_trademark = agru_Trademark, bkor_farbe = aaus_farbe, bkor_matr = aaus_matr,
         bkor_form = aaus_form, bkor_weite = aaus_weite, bkor_lianr = aaus_lianr, bkor_editor = @Editor, bkor_editdat = GETDATE()
    FROM dbo.bkor b
    JOIN dbo.agru ON agru_mandant = bkor_mandant AND agru_key_agru = bkor_key_agru
    JOIN dbo.aaus ON aaus_mandant = bkor_mandant AND aaus_key_agru = bkor_key_agru AND aaus_key_aaus = bkor_key_aaus
   WHERE bkor_mandant = @Mandant AND bkor_key_agru = @KeyAgru AND (@KeyAaus = 0 OR bkor_key_aaus = @KeyAaus)
     AND bkor_bestandsart = 'D'
