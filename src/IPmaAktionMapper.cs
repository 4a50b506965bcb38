using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Price campaigns.
    /// </summary>
    public interface IPmaAktionMapper : IDatenMapper<PmaAktion>
    {
    }
}
