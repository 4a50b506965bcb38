CREATE PROCEDURE dbo.SWR_WePreisAenderung @Mandant tinyint, @Editor smallint, @KeyAgru int, @KeyAaus tinyint, @KeyWkop int, @KeyFili int, @PosRef tinyint, @KeyWpag int, @Kurs decimal(18, 4), @EkLief decimal(18, 2), @EkNetto decimal(18, 2), @EkBrutto decimal(18, 2), @EkKosten decimal(18, 2), @VkSollBrutto decimal(18, 2) AS
-- The new prices of one size of a goods receipt go into the receipt position (wpag) and its
-- valuation (bebw).
UPDATE dbo.wpag
   SET wpag_ek_netto = @EkNetto, wpag_ek_brutto = @EkBrutto, wpag_kosten = @EkKosten, wpag_editor = @Editor, wpag_editdat = GETDATE()
 WHERE wpag_mandant = @Mandant AND wpag_key_wkop = @KeyWkop AND wpag_key_wpag = @KeyWpag
UPDATE dbo.bebw
   SET bebw_EK_Preis_Netto = @EkNetto, bebw_EK_Preis_Brutto = @EkBrutto, bebw_ek_kosten = @EkKosten, bebw_vk_soll_brutto = @VkSollBrutto
 WHERE bebw_mandant = @Mandant AND bebw_key_wkop = @KeyWkop AND bebw_key_agru = @KeyAgru AND bebw_key_aaus = @KeyAaus
   AND bebw_pos_ref = @PosRef AND bebw_key_fili = @KeyFili AND (bebw_key_wpag = @KeyWpag OR ISNULL(bebw_key_wpag, 0) = 0)
