-- The sale prices of an article variant valid today, one per marketplace: the marketplace price
-- (dbo.mppr) that is not deleted, has begun and has not ended, the newest one winning.
CREATE FUNCTION dbo.FRD_ErmittleMarktplatzpreise (@Mandant tinyint, @KeyAgru int, @KeyAaus tinyint)
RETURNS TABLE
AS
RETURN (
    SELECT p.mppr_mandant AS Mandant, p.mppr_key_agru AS KeyAgru, p.mppr_key_aaus AS KeyAaus, p.mppr_key_mapl AS KeyMapl, p.mppr_vk_preis AS VkAkt
      FROM dbo.mppr p
     WHERE p.mppr_mandant = @Mandant
       AND p.mppr_key_agru = @KeyAgru
       AND p.mppr_key_aaus = @KeyAaus
       AND p.mppr_deldat IS NULL
       AND p.mppr_ab <= GETDATE()
       AND (p.mppr_bis IS NULL OR p.mppr_bis >= GETDATE())
       AND p.mppr_key_mppr = (SELECT MAX(q.mppr_key_mppr)
                                FROM dbo.mppr q
                               WHERE q.mppr_mandant = p.mppr_mandant
                                 AND q.mppr_key_agru = p.mppr_key_agru
                                 AND q.mppr_key_aaus = p.mppr_key_aaus
                                 AND q.mppr_key_mapl = p.mppr_key_mapl
                                 AND q.mppr_deldat IS NULL
                                 AND q.mppr_ab <= GETDATE()
                                 AND (q.mppr_bis IS NULL OR q.mppr_bis >= GETDATE()))
)
