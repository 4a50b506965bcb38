namespace GlobaleDefinitionen
{
    /// <summary>
    /// A supplier, row of dbo.lief.
    /// </summary>
    public class Lief : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int lief_key_lief { get; set; }
        public decimal lief_lief { get; set; }
        public string lief_kurz { get; set; }
    }
}
