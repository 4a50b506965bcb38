using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A log row of a change of the distribution key of an order or goods-receipt position, row
    /// of dbo.vlog.
    /// </summary>
    public class Vlog : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int vlog_id { get; set; }
        public byte vlog_mandant { get; set; }
        public byte vlog_pos_ref { get; set; }
        public int vlog_key_fili { get; set; }
        public int? vlog_bpag_bestnr { get; set; }
        public short? vlog_bpag_lfd_nr { get; set; }
        public byte? vlog_bpag_key_aaus { get; set; }
        public int? vlog_bpag_key_agru { get; set; }
        public int? vlog_key_wpag { get; set; }
        public int? vlog_bpag_key_vert_alt { get; set; }
        public int? vlog_bpag_key_vert_neu { get; set; }
        public int? vlog_wpag_key_vert_alt { get; set; }
        public int? vlog_wpag_key_vert_neu { get; set; }
        public int vlog_editor { get; set; }
        public DateTime vlog_editdat { get; set; }
    }
}
