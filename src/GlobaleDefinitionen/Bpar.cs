using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article line of a supplier order, row of dbo.bpar.
    /// </summary>
    public class Bpar : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte bpar_mandant { get; set; }
        public int bpar_bestnr { get; set; }
        public int bpar_key_agru { get; set; }
        public byte bpar_key_aaus { get; set; }
        public short bpar_lfd_nr { get; set; }
        public string bpar_waer { get; set; }
        public decimal bpar_kurs { get; set; }
        public DateTime bpar_liefzeit { get; set; }
    }
}
