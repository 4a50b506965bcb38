namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// A size of a manual article with its EAN and prices.
    /// </summary>
    public class ManuellerArtikelGroesse
    {
        public string Ean { get; set; }
        public string Groesse { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal VkSoll { get; set; }
        public string Waehrung { get; set; }
    }
}
