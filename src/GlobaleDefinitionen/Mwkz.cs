namespace GlobaleDefinitionen
{
    /// <summary>
    /// A VAT code, row of dbo.mwkz.
    /// </summary>
    public class Mwkz : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int mwkz_key_mwkz { get; set; }
        public string mwkz_bez { get; set; }
    }
}
