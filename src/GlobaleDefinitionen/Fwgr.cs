using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The product group a FEDAS code maps to, row of dbo.fwgr.
    /// </summary>
    public class Fwgr : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte fwgr_mandant { get; set; }
        public string fwgr_fedas { get; set; }
        public string fwgr_warengrp { get; set; }
        public short fwgr_editor { get; set; }
        public DateTime fwgr_editdat { get; set; }
    }
}
