using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The quantity of one size for one branch of a supplier order line, row of dbo.bpag.
    /// </summary>
    public class Bpag : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte bpag_mandant { get; set; }
        public int bpag_bestnr { get; set; }
        public int bpag_key_agru { get; set; }
        public byte bpag_key_aaus { get; set; }
        public short bpag_lfd_nr { get; set; }
        public byte bpag_pos_ref { get; set; }
        public int bpag_key_fili { get; set; }
        public decimal bpag_menge { get; set; }
        public decimal bpag_ek { get; set; }
        public decimal bpag_ek_brutto { get; set; }
        public decimal bpag_ek_kosten { get; set; }
    }
}
