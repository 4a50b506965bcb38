/*
 * Maps one dbo.wpag row, a size of a goods-receipt position, plus the shared ElementStatus Status.
 * Each price is held twice, as a current value and an _anlage value.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size of a goods-receipt position, row of dbo.wpag.
    /// </summary>
    public class Wpag : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int wpag_key_fili { get; set; }
        public byte wpag_pos_ref { get; set; }
        public int wpag_key_wpag { get; set; }
        public short wpag_key_wpar { get; set; }
        public byte wpag_mandant { get; set; }
        public int wpag_key_wkop { get; set; }
        public int wpag_menge { get; set; }
        /// <summary>
        /// wpag_bestnr and wpag_lfd_nr are nullable, so a size may carry neither.
        /// </summary>
        public int? wpag_bestnr { get; set; }
        public short? wpag_lfd_nr { get; set; }
        public short wpag_editor { get; set; }
        public DateTime wpag_editdat { get; set; }
        public decimal wpag_kosten { get; set; }
        /// <summary>
        /// Each _anlage property is separate from its current partner; changing wpag_kosten leaves
        /// wpag_kosten_anlage as it was.
        /// </summary>
        public decimal wpag_kosten_anlage { get; set; }
        public decimal wpag_ek_netto { get; set; }
        public decimal wpag_ek_netto_anlage { get; set; }
        public decimal wpag_ek_brutto { get; set; }
        public decimal wpag_ek_brutto_anlage { get; set; }
        /// <summary>
        /// wpag_key_vert is an int?, like the old and new values Vlog records in
        /// vlog_wpag_key_vert_alt and _neu.
        /// </summary>
        public int? wpag_key_vert { get; set; }
        public bool wpag_verteilt { get; set; }
        public int? wpag_key_akez { get; set; }
    }
}
