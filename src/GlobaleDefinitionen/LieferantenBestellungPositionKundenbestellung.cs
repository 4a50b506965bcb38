namespace GlobaleDefinitionen
{
    /// <summary>
    /// A customer order line (dbo.kubp) of an article of a supplier order.
    /// </summary>
    public class LieferantenBestellungPositionKundenbestellung : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public decimal? kund_kund { get; set; }
        public string kund_kurz { get; set; }
        public string grps_groesse { get; set; }
        public byte kubp_mandant { get; set; }
        public int? kubp_key_agru { get; set; }
        public byte kubp_key_aaus { get; set; }
    }
}
