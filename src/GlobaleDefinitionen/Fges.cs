using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A FEDAS code of a client with its description and gender, row of dbo.fges.
    /// </summary>
    public class Fges : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte fges_mandant { get; set; }
        public string fges_fedas { get; set; }
        public string fges_bez { get; set; }
        public int fges_geschlecht { get; set; }
        public short fges_editor { get; set; }
        public DateTime fges_editdat { get; set; }
    }
}
