namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// All SQL comes from the base class; no statements are defined here.
    /// </summary>
    public class AvwArtikelMapper : DatenMapper<GlobaleDefinitionen.AvwArtikel>, IAvwArtikelMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }
    }
}
