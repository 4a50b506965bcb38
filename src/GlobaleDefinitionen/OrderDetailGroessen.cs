namespace GlobaleDefinitionen
{
    /// <summary>
    /// The quantity and prices of one size of an order position.
    /// </summary>
    public class OrderDetailGroessen
    {
        public string grps_groesse { get; set; }
        public decimal bpag_menge { get; set; }
        public decimal? bpag_eing_menge { get; set; }
        public decimal bpag_ek { get; set; }
        public decimal bpag_ek_brutto { get; set; }
        public decimal bpag_vk_soll_brutto { get; set; }
    }
}
