-- Calculation factor of a price: sale price over the gross purchase price, or over the net one
-- for @Berechnungsart 1 (KalkulationsBerechnungsart.FaktorNetto); 0 without a purchase price.
CREATE FUNCTION dbo.FRD_Get_Kalkulation (@Mandant tinyint, @EkBrutto decimal(18, 2), @EkNetto decimal(18, 2), @VkSoll decimal(18, 2), @Berechnungsart int)
RETURNS decimal(18, 2)
AS
BEGIN
    RETURN CASE WHEN (CASE WHEN @Berechnungsart = 1 THEN @EkNetto ELSE @EkBrutto END) = 0 THEN 0.00
                ELSE CONVERT(decimal(18, 2), @VkSoll * 1.0 / (CASE WHEN @Berechnungsart = 1 THEN @EkNetto ELSE @EkBrutto END)) END
END
