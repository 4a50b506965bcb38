namespace GlobaleDefinitionen
{
    /// <summary>
    /// A price campaign (dbo.pmak) an article variant takes part in.
    /// </summary>
    public class ArtikelAktion : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte pmak_mandant { get; set; }
        public int pmak_key_pmak { get; set; }
        public int pmak_nummer { get; set; }
    }
}
