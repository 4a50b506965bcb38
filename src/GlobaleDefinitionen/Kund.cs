namespace GlobaleDefinitionen
{
    /// <summary>
    /// A customer, row of dbo.kund.
    /// </summary>
    public class Kund : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int kund_key_kund { get; set; }
        public decimal kund_kund { get; set; }
        public string kund_kurz { get; set; }
    }
}
