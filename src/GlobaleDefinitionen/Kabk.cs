namespace GlobaleDefinitionen
{
    /// <summary>
    /// A receipt head, row of dbo.kabk.
    /// </summary>
    public class Kabk : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int kabk_key_fili { get; set; }
        public byte kabk_kasse { get; set; }
        public int kabk_key_kast { get; set; }
        public int kabk_bonnr { get; set; }
        public int kabk_key_kund { get; set; }
    }
}
