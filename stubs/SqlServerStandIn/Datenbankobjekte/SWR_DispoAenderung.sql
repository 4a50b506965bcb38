CREATE PROCEDURE dbo.SWR_DispoAenderung @Mandant tinyint, @Editor smallint, @KeyAgru int, @KeyAaus tinyint, @BestNr int, @LfdNr smallint, @Waehrung varchar(4), @KeyFili int, @PosRef tinyint, @Kurs decimal(18, 4), @EkLief decimal(18, 2), @EkNetto decimal(18, 2), @EkBrutto decimal(18, 2), @EkKosten decimal(18, 2), @VkSollBrutto decimal(18, 2), @KeyPrak int AS
-- The new prices of one size of an order line go into the order position (bpag), currency and
-- rate into the order line (bpar).
UPDATE dbo.bpag
   SET bpag_ek_lief = @EkLief, bpag_ek = @EkNetto, bpag_ek_brutto = @EkBrutto, bpag_ek_kosten = @EkKosten,
       bpag_vk_soll_brutto = @VkSollBrutto, bpag_key_prak = @KeyPrak, bpag_editdat = GETDATE()
 WHERE bpag_mandant = @Mandant AND bpag_bestnr = @BestNr AND bpag_lfd_nr = @LfdNr AND bpag_key_agru = @KeyAgru
   AND bpag_key_aaus = @KeyAaus AND bpag_key_fili = @KeyFili AND bpag_pos_ref = @PosRef
UPDATE dbo.bpar
   SET bpar_waer = @Waehrung, bpar_kurs = @Kurs, bpar_editor = @Editor, bpar_editdat = GETDATE()
 WHERE bpar_mandant = @Mandant AND bpar_bestnr = @BestNr AND bpar_lfd_nr = @LfdNr AND bpar_key_agru = @KeyAgru
   AND bpar_key_aaus = @KeyAaus
