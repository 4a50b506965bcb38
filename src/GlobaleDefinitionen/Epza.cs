using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A label number: the label barcode of an article size in a branch, row of dbo.epza.
    /// </summary>
    public class Epza : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte epza_mandant { get; set; }
        public string epza_barcode_etikett { get; set; }
        public int epza_key_agru { get; set; }
        public byte epza_key_aaus { get; set; }
        public byte epza_pos_ref { get; set; }
        public int epza_key_fili { get; set; }
        public string epza_barcode_artikel { get; set; }
        public short epza_editor { get; set; }
        public DateTime epza_editdat { get; set; }
    }
}
