using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Article variant excluded from NOS for a supplier, row of dbo.nosl.
    /// </summary>
    public class Nosl : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte nosl_mandant { get; set; }
        public int nosl_key_agru { get; set; }
        public byte nosl_key_aaus { get; set; }
        public int nosl_key_lief { get; set; }
        public short nosl_editor { get; set; }
        public DateTime nosl_editdat { get; set; }
        public bool nosl_ohne_startvorgang { get; set; }
    }
}
