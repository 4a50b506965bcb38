/*
 * Collects the transfer-overview choices: keys, texts, an optional date range and four switches.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The choices of the transfer overview; keys of 0 and empty texts select nothing.
    /// </summary>
    public class TrfsAuswahlFilterParameter
    {
        public int KeyAgru { get; set; }
        public int KeyFiliVon { get; set; }
        public int KeyFiliAn { get; set; }
        public int KeyLief { get; set; }
        public int KeySaison { get; set; }
        public string Warengruppe { get; set; }
        public string Belegnummer { get; set; }
        /// <summary>
        /// DatumVon and DatumBis are nullable, so either end of the range can stay open as null.
        /// </summary>
        public DateTime? DatumVon { get; set; }
        public DateTime? DatumBis { get; set; }
        public string HerstellerArtikelnummer { get; set; }
        public bool MeineTransferscheine { get; set; }
        public bool Transfer { get; set; }
        public bool Empfangen { get; set; }
        public bool MitBilder { get; set; }
    }
}
