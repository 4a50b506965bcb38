/*
 * Carries the texts and prices for one label as a flat object with readable property names instead
 * of column names. KeyFili is its only key, and Status defaults to IstNeu.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// The data printed on an electronic price label of a branch.
    /// </summary>
    public class EpEtikettendaten : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string Artikelnummer { get; set; }
        public string Hersteller { get; set; }
        public string Herstellerartikelnr { get; set; }
        public string EpzaBarcodeArtikel { get; set; }
        public string Modell { get; set; }
        public decimal VkSoll { get; set; }
        public decimal VkEmpf { get; set; }
        public decimal VkRedu { get; set; }
        public int KeyFili { get; set; }
        public string Farbe { get; set; }
        public string Handelsmarke { get; set; }
        public string Groesse { get; set; }
    }
}
