namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article of a list with its image, manufacturer short name and order number.
    /// </summary>
    public class ListenArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int ArtikelKey { get; set; }
        public string Artikelnummer { get; set; }
        public string Modell { get; set; }
        public string HerstellerKurzBez { get; set; }
        public string BestellNrHersteller { get; set; }
        public string Bildname { get; set; }
    }
}
