namespace GlobaleDefinitionen
{
    /// <summary>
    /// A till of a branch, row of dbo.kass.
    /// </summary>
    public class Kass : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int kass_key_fili { get; set; }
        public byte kass_kasse { get; set; }
        public string kass_bez { get; set; }
    }
}
