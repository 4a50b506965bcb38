namespace GlobaleDefinitionen
{
    /// <summary>
    /// An ordered article of an order letter with its order line, base and variant data.
    /// </summary>
    public class BestellArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Bpar Bpar { get; set; }
        public Agru Agru { get; set; }
        public Aaus Aaus { get; set; }
        public int KeyFili { get; set; }
        public string LiefFarbe { get; set; }
        public string LiefMatr { get; set; }
        public string Saison { get; set; }
        public ART Art { get; set; }
    }
}
