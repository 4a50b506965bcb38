using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a delivery note between two branches, row of dbo.lsbp, with the booking
    /// number and type of its stock booking (bkor).
    /// </summary>
    public class Lsbp : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte lsbp_mandant { get; set; }
        public int lsbp_key_lsbk { get; set; }
        public short lsbp_key_lsbp { get; set; }
        public int lsbp_key_fili_von { get; set; }
        public int lsbp_key_fili_an { get; set; }
        public int lsbp_key_agru { get; set; }
        public byte lsbp_key_aaus { get; set; }
        public string lsbp_ls_artikel { get; set; }
        public byte lsbp_pos_ref { get; set; }
        public int lsbp_menge { get; set; }
        public int lsbp_menge_offen { get; set; }
        public int lsbp_bkor_nummer { get; set; }
        public short lsbp_editor { get; set; }
        public DateTime lsbp_editdat { get; set; }
        public DateTime lsbp_anlagedatum { get; set; }
        public short lsbp_anlageeditor { get; set; }
        public int BkorBebwNr { get; set; }
        public byte BkorBuchart { get; set; }
    }
}
