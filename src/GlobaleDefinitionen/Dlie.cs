using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Row of dbo.dlie: a job and the bkor number it handled.
    /// </summary>
    public class Dlie : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte dlie_mandant { get; set; }
        public int dlie_jobnr { get; set; }
        public int dlie_bkor_nummer { get; set; }
        public short dlie_editor { get; set; }
        public DateTime dlie_editdat { get; set; }
    }
}
