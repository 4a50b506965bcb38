/*
 * Holds the discounts of one receipt position from dbo.kare: a reduction group and a promotion,
 * each with its own amount.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A discount of a receipt position, row of dbo.kare.
    /// </summary>
    public class Kare : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// Together with the receipt fields below, this points at the position the discounts belong
        /// to.
        /// </summary>
        public int kare_bonpos { get; set; }
        public int kare_bonnr { get; set; }
        public int kare_key_kast { get; set; }
        public byte kare_kasse { get; set; }
        public byte kare_mandant { get; set; }
        public int kare_key_fili { get; set; }
        public string kare_redgru { get; set; }
        public decimal kare_redgru_betrag { get; set; }
        public string kare_aktion { get; set; }
        public decimal kare_aktion_betrag { get; set; }
        public short kare_editor { get; set; }
        public DateTime kare_editdat { get; set; }
    }
}
