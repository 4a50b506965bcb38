CREATE FUNCTION dbo.FRD_ErmittleObArtikelBestandsbuchungenHat (@viMandant tinyint, @viKeyAgru int, @viKeyAaus tinyint) RETURNS bit AS
BEGIN
-- Whether the article variant has a stock posting (dbo.bebw) in a branch.
RETURN (SELECT CASE WHEN EXISTS (SELECT 1 FROM dbo.bebw WHERE bebw_mandant = @viMandant AND bebw_key_agru = @viKeyAgru
                                    AND bebw_key_aaus = @viKeyAaus AND bebw_key_fili IS NOT NULL) THEN 1 ELSE 0 END)
END
