namespace GlobaleDefinitionen
{
    /// <summary>
    /// A client, row of dbo.mand.
    /// </summary>
    public class Mand : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte mand_mandant { get; set; }
        public string mand_name { get; set; }
    }
}
