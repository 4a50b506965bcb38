-- The receipt number as the receipt overview shows it: branch number, till, till start and
-- receipt number, joined by dots.
CREATE FUNCTION dbo.FRD_ErstelleKassenbonnummer (@Filiale decimal(18, 0), @Kasse tinyint, @KeyKast int, @Bonnr int)
RETURNS varchar(40)
AS
BEGIN
    RETURN CONVERT(varchar(10), CONVERT(int, @Filiale)) + '.' + CONVERT(varchar(3), @Kasse) + '.' + CONVERT(varchar(10), @KeyKast) + '.' + CONVERT(varchar(10), @Bonnr)
END
