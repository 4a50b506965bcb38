/*
 * A plain data holder for one shop-window article variant, with its descriptive texts, two prices
 * and three figures; it has no logic, so whatever fills it must set every value itself.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A shop-window article variant with its current prices and summed stock quantities.
    /// </summary>
    public class SchaufensterArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string Artikelnummer { get; set; }
        public string Hersteller { get; set; }
        public string Herstellerartikelnr { get; set; }
        public string Modell { get; set; }
        public string Saison { get; set; }
        public string Bildname { get; set; }
        public decimal EkNetto { get; set; }
        public decimal VkBrutto { get; set; }
        /// <summary>
        /// These three figures are decimal, so any fractional amounts pass through unrounded.
        /// </summary>
        public decimal Umsatz { get; set; }
        public decimal Dispo { get; set; }
        public decimal Bestand { get; set; }
    }
}
