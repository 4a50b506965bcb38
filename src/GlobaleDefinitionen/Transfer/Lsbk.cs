using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The head of a delivery-note print job, row of dbo.lsbk.
    /// </summary>
    public class Lsbk : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte lsbk_mandant { get; set; }
        public int lsbk_djobnr { get; set; }
        public int lsbk_key_lsbk { get; set; }
        public string lsbk_ls_benutzer { get; set; }
        public byte lsbk_status { get; set; }
        public short lsbk_editor { get; set; }
        public DateTime lsbk_editdat { get; set; }
    }
}
