/*
 * Maps one dbo.shag row, the shop data of an article variant keyed by shag_key_agru and
 * shag_key_aaus, plus the shared ElementStatus Status.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Shop data of an article variant, row of dbo.shag.
    /// </summary>
    public class Shag : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte shag_key_aaus { get; set; }
        public int shag_key_agru { get; set; }
        public byte shag_mandant { get; set; }
        public byte shag_bild_count { get; set; }
        public string shag_shop_list { get; set; }
        public string shag_memo { get; set; }
        public short shag_editor { get; set; }
        public DateTime shag_editdat { get; set; }
    }
}
