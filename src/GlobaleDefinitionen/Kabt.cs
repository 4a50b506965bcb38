/*
 * Holds the stored text of one till receipt from dbo.kabt. The row is keyed by client, branch,
 * till, kast key and running number, and its article, staff and voucher parts are kept as separate
 * texts.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The text of a receipt, row of dbo.kabt.
    /// </summary>
    public class Kabt : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte kabt_mandant { get; set; }
        public int kabt_key_fili { get; set; }
        public byte kabt_kasse { get; set; }
        public int kabt_key_kast { get; set; }
        public int kabt_lfdnr { get; set; }
        /// <summary>
        /// The receipt number is text here, while Kabk and Kare keep it as an int.
        /// </summary>
        public string kabt_bonnr { get; set; }
        public int? kabt_key_kund { get; set; }
        public string kabt_artikel { get; set; }
        public string kabt_personal { get; set; }
        public string kabt_gutscheine { get; set; }
        public string kabt_bontext { get; set; }
        public byte kabt_status { get; set; }
        public short kabt_editor { get; set; }
        public DateTime kabt_editdat { get; set; }
    }
}
