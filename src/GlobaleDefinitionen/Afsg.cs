using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position (size) of an assortment of an article variant, row of dbo.afsg.
    /// </summary>
    public class Afsg : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte afsg_pos_ref { get; set; }
        public short afsg_sortiment { get; set; }
        public byte afsg_key_aaus { get; set; }
        public int afsg_key_agru { get; set; }
        public byte afsg_mandant { get; set; }
        public int afsg_menge { get; set; }
        public short afsg_editor { get; set; }
        public DateTime afsg_editdat { get; set; }
        public decimal? afsg_ek_brutto { get; set; }
        public decimal? afsg_ek_lief { get; set; }
        public string afsg_ek_waehr { get; set; }
    }
}
