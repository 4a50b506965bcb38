namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the article variants (agru with aaus) of the client; the objects and all other
    /// operations come from the base class.
    /// </summary>
    public class AvwArtikelMapper : DatenMapper<GlobaleDefinitionen.AvwArtikel>, IAvwArtikelMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.agru JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru WHERE agru_mandant = @Mandant AND agru_deldat IS NULL";
        }
    }
}
