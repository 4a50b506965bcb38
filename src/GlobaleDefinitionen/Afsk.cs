using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The header of an assortment of an article variant, row of dbo.afsk.
    /// </summary>
    public class Afsk : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public short afsk_sortiment { get; set; }
        public byte afsk_key_aaus { get; set; }
        public int afsk_key_agru { get; set; }
        public byte afsk_mandant { get; set; }
        public string afsk_bez { get; set; }
        public int afsk_menge { get; set; }
        public short afsk_editor { get; set; }
        public DateTime afsk_editdat { get; set; }
        public string afsk_eannr { get; set; }
    }
}
