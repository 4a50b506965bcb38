using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A delivery note of a print job, row of dbo.lsbd.
    /// </summary>
    public class Lsbd : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte lsbd_mandant { get; set; }
        public int lsbd_djobnr { get; set; }
        public string lsbd_ls_artikel { get; set; }
        public short lsbd_editor { get; set; }
        public DateTime lsbd_editdat { get; set; }
    }
}
