/*
 * Maps one dbo.rvwb row onto properties named after its columns, plus the ElementStatus Status
 * that the other row types here carry.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A printed return document, row of dbo.rvwb.
    /// </summary>
    public class Rvwb : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte rvwb_mandant { get; set; }
        public int rvwb_key_rvwb { get; set; }
        /// <summary>
        /// rvwb_retourenart is a short, like rvwp_retourenart on Rvwp, so the two compare without
        /// conversion.
        /// </summary>
        public short rvwb_retourenart { get; set; }
        public string rvwb_retourennummer { get; set; }
        public DateTime rvwb_druckdatum { get; set; }
        public byte rvwb_druckart { get; set; }
        public int rvwb_key_lief { get; set; }
        public short rvwb_lief_ansart { get; set; }
        public int rvwb_key_absender { get; set; }
        public short rvwb_absender_ansart { get; set; }
        public bool rvwb_filialweise { get; set; }
        public int rvwb_editor { get; set; }
        public DateTime rvwb_editdat { get; set; }
    }
}
