namespace GlobaleDefinitionen
{
    /// <summary>
    /// The company data of a client, row of dbo.mans.
    /// </summary>
    public class Mans : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte mans_mandant { get; set; }
        public int mans_key_mans { get; set; }
        public string mans_brief_firmenlogo { get; set; }
    }
}
