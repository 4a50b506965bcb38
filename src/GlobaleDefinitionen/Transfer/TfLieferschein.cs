namespace GlobaleDefinitionen
{
    /// <summary>
    /// A delivery-note position of one article, with its sizes, as the transfer receipt scans it.
    /// </summary>
    public class TfLieferschein : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public string LieferscheinNr { get; set; }
        public int KeyLsbk { get; set; }
        public short KeyLsbp { get; set; }
        public int VonKeyFili { get; set; }
        public int AnKeyFili { get; set; }
        public TfLsArtikel Artikel { get; set; }
    }
}
