namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size quantity of an order letter with its prices.
    /// </summary>
    public class BestellSortimente : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Bpar Bpar { get; set; }
        public Bpag Bpag { get; set; }
        public Fili Fili { get; set; }
        public Grps Grps { get; set; }
        public int KeyFili { get; set; }
        public string Ean { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal Menge { get; set; }
    }
}
