namespace GlobaleDefinitionen
{
    /// <summary>
    /// An order plan row with the supplier's order number, row of dbo.bpla.
    /// </summary>
    public class Bpla : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte bpla_mandant { get; set; }
        public int bpla_bestnr { get; set; }
        public short bpla_lfd_nr { get; set; }
        public int bpla_key_agru { get; set; }
        public byte bpla_key_aaus { get; set; }
        public int bpla_key_fili { get; set; }
        public byte bpla_pos_ref { get; set; }
        public string bpla_auftragsnr_lieferant { get; set; }
    }
}
