namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size of an article variant with its label sizes (EtikettengroessenMapper).
    /// </summary>
    public class Etikettengroessen : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public byte PosRef { get; set; }
        public bool Buchungen { get; set; }
        public string Eingabe { get; set; }
        public string Druck { get; set; }
        public string Original { get; set; }
        public string Barcode { get; set; }
        public string EtikettUs { get; set; }
        public string EtikettUk { get; set; }
        public string EtikettEu { get; set; }
    }
}
