namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size of a delivery-note article with its in-house barcode.
    /// </summary>
    public class TfLsArtikelGroessen
    {
        public string Groesse { get; set; }
        public byte PosRef { get; set; }
        public int Menge { get; set; }
        public int MengeOffen { get; set; }
        public string IposBarcode { get; set; }
    }
}
