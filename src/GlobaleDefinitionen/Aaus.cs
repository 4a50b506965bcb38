using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A variant (colour, material, ...) of an article, row of dbo.aaus.
    /// </summary>
    public class Aaus : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte aaus_mandant { get; set; }
        public int aaus_key_agru { get; set; }
        public byte aaus_key_aaus { get; set; }
        public string aaus_lianr { get; set; }
        public string aaus_farbe { get; set; }
        public short aaus_editor { get; set; }
        public DateTime aaus_editdat { get; set; }
    }
}
