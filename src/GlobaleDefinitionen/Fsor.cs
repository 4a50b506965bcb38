using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A sort preset of an editor, row of dbo.fsor.
    /// </summary>
    public class Fsor : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte fsor_mandant { get; set; }
        public short fsor_editor { get; set; }
        public byte fsor_position { get; set; }
        public string fsor_bez { get; set; }
        public string fsor_mengen { get; set; }
        public bool fsor_favorit { get; set; }
        public DateTime fsor_editdat { get; set; }
    }
}
