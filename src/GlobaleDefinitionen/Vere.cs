namespace GlobaleDefinitionen
{
    /// <summary>
    /// The association a supplier belongs to, row of dbo.vere.
    /// </summary>
    public class Vere : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string vere_verein { get; set; }
    }
}
