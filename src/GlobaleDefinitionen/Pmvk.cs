/*
 * Links pmvk_vk_akt and pmvk_kalkulation to a Pmak header and a Pmap position through
 * pmvk_key_pmak and pmvk_key_pmap. The agru, aaus, pos_ref and fili keys repeat the size position
 * and branch, pmvk_ab and pmvk_bis form an optional date range, and two editor-and-date pairs
 * record creation and last edit.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A sale price a price campaign sets for a position, row of dbo.pmvk.
    /// </summary>
    public class Pmvk : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte pmvk_mandant { get; set; }
        public int pmvk_key_pmak { get; set; }
        public int pmvk_key_pmap { get; set; }
        public int pmvk_key_pmvk { get; set; }
        public int pmvk_key_agru { get; set; }
        public byte pmvk_key_aaus { get; set; }
        public byte pmvk_pos_ref { get; set; }
        public int pmvk_key_fili { get; set; }
        public DateTime? pmvk_ab { get; set; }
        public DateTime? pmvk_bis { get; set; }
        public decimal pmvk_vk_akt { get; set; }
        public decimal pmvk_kalkulation { get; set; }
        public short pmvk_anlageeditor { get; set; }
        public DateTime pmvk_anlagedatum { get; set; }
        public short pmvk_editor { get; set; }
        public DateTime pmvk_editdat { get; set; }
        public bool pmvk_taeglich { get; set; }
    }
}
