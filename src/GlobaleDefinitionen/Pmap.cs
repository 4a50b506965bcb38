/*
 * Holds one position of a price campaign. pmap_key_pmak ties it to its Pmak header, and the agru,
 * aaus, pos_ref and fili keys name the size position and branch. pmap_vk_neu and
 * pmap_kalkulation_neu hold the new values, alongside editing and nullable deletion stamps.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a price campaign, row of dbo.pmap.
    /// </summary>
    public class Pmap : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte pmap_mandant { get; set; }
        public int pmap_key_pmak { get; set; }
        public int pmap_key_pmap { get; set; }
        public int pmap_key_agru { get; set; }
        public byte pmap_key_aaus { get; set; }
        public byte pmap_pos_ref { get; set; }
        public short pmap_editor { get; set; }
        public DateTime pmap_editdat { get; set; }
        public decimal pmap_vk_neu { get; set; }
        public decimal pmap_kalkulation_neu { get; set; }
        public DateTime? pmap_deldat { get; set; }
        public short? pmap_deleditor { get; set; }
        public int pmap_key_fili { get; set; }
        public bool pmap_reduziert { get; set; }
        public decimal pmap_vk_soll_start { get; set; }
    }
}
