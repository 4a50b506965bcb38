CREATE FUNCTION dbo.FRD_ErmittleObArtikelBebuchtWurde (@viMandant tinyint, @viKeyAgru int, @viKeyAaus tinyint) RETURNS bit AS
BEGIN
-- Whether the article variant has any posting (dbo.bebw).
RETURN (SELECT CASE WHEN EXISTS (SELECT 1 FROM dbo.bebw WHERE bebw_mandant = @viMandant AND bebw_key_agru = @viKeyAgru
                                    AND bebw_key_aaus = @viKeyAaus) THEN 1 ELSE 0 END)
END
