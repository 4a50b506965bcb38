using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article size as a scanner lookup returns it.
    /// </summary>
    public class EpArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public string Artikelnummer { get; set; }
        public string Hersteller { get; set; }
        public string Herstellerartikelnr { get; set; }
        public string Modell { get; set; }
        public string Bildname { get; set; }
        public decimal VkAkt { get; set; }
        public string Groesse { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public byte PosRef { get; set; }
        public string Lagerplatz { get; set; }
        public decimal VkSoll { get; set; }
        public decimal VkNeu { get; set; }
        public decimal VkRedu { get; set; }
        public DateTime PreisDatum { get; set; }

        /// <summary>
        /// Whether the row names an article: client and article key are set.
        /// </summary>
        public bool IstGueltig()
        {
            return Mandant > 0 && KeyAgru > 0;
        }
    }
}
