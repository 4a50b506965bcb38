using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Marketplace price campaigns.
    /// </summary>
    public interface IMpaAktionMapper : IDatenMapper<MarktplatzPreiseAktion>
    {
    }
}
