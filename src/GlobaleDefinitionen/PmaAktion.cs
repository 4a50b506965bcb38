namespace GlobaleDefinitionen
{
    /// <summary>
    /// A price campaign as PmaAktionMapper hands it out.
    /// </summary>
    public class PmaAktion : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
