namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a marketplace price campaign, row of dbo.mpap.
    /// </summary>
    public class Mpap : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
