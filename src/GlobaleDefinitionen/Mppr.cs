using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A sale price of an article variant on a marketplace, taken over from a campaign, row of dbo.mppr.
    /// </summary>
    public class Mppr : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte mppr_mandant { get; set; }
        public int mppr_key_mppr { get; set; }
        public int mppr_key_agru { get; set; }
        public byte mppr_key_aaus { get; set; }
        public int mppr_key_mapl { get; set; }
        public DateTime mppr_ab { get; set; }
        public DateTime? mppr_bis { get; set; }
        public int mppr_key_mpak { get; set; }
        public decimal mppr_vk_preis { get; set; }
        public short mppr_editor { get; set; }
        public DateTime mppr_editdat { get; set; }
        public short? mppr_anlageeditor { get; set; }
        public DateTime? mppr_anlagedatum { get; set; }
        public DateTime? mppr_deldat { get; set; }
        public short? mppr_deleditor { get; set; }
    }
}
