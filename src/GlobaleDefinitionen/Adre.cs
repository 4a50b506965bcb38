namespace GlobaleDefinitionen
{
    /// <summary>
    /// An address, row of dbo.adre.
    /// </summary>
    public class Adre : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public short adre_ansart { get; set; }
        public string adre_name1 { get; set; }
    }
}
