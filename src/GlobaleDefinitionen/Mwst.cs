namespace GlobaleDefinitionen
{
    /// <summary>
    /// A VAT rate of a VAT code, row of dbo.mwst.
    /// </summary>
    public class Mwst : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int mwst_key_mwkz { get; set; }
        public decimal mwst_proz { get; set; }
    }
}
