using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The base data of an article, row of dbo.agru.
    /// </summary>
    public class Agru : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte agru_mandant { get; set; }
        public int agru_key_agru { get; set; }
        public string agru_anr { get; set; }
        public string agru_libez { get; set; }
        public short agru_key_saison { get; set; }
        /// <summary>
        /// The season number of the joined dbo.sais row; not a column of dbo.agru.
        /// </summary>
        public byte agru_sais_saison { get; set; }
        public int agru_key_lief { get; set; }
        public short agru_editor { get; set; }
        public DateTime agru_editdat { get; set; }
    }
}
