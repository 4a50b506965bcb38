using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The sale price of a size position of an article variant in a branch (0 = all branches)
    /// from a date, row of dbo.arvk.
    /// </summary>
    public class Arvk
    {
        public byte arvk_mandant { get; set; }
        public int arvk_key_agru { get; set; }
        public byte arvk_key_aaus { get; set; }
        public int arvk_key_fili { get; set; }
        public byte arvk_pos_ref { get; set; }
        public DateTime arvk_ab { get; set; }
        public decimal? arvk_vk_soll { get; set; }
        public decimal? arvk_vk_akt { get; set; }
        public decimal? arvk_vk_redu { get; set; }
        public decimal? arvk_mond { get; set; }
        public decimal? arvk_aufs { get; set; }
    }
}
