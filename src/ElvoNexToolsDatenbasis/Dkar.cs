using System;
using GlobaleDefinitionen;

namespace ElvoNex.Tools.Datenbasis
{
    /// <summary>
    /// An article image of a job, row of dbo.dkar.
    /// </summary>
    public class Dkar : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int dkar_jobnr { get; set; }
        public byte dkar_key_aaus { get; set; }
        public byte dkar_mandant { get; set; }
        public int dkar_key_agru { get; set; }
        public byte[] dkar_bild { get; set; }
        public short dkar_editor { get; set; }
        public DateTime dkar_editdat { get; set; }
    }
}
