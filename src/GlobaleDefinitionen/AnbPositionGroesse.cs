/*
 * Holds the quantities, purchase and sales prices and reference keys of one size of an
 * AnbPosition. It has no behaviour; AnbPosition.BerechneSummen reads DesAdvMenge of each size to
 * total the position.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// One size of an AnbPosition with its quantities and prices.
    /// </summary>
    public class AnbPositionGroesse
    {
        public byte PosRef { get; set; }
        public string Groesse { get; set; }
        public int GdMenge { get; set; }
        public int Menge { get; set; }
        public int WeMenge { get; set; }
        public int Offen { get; set; }
        public int OffeneDispoMenge { get; set; }
        public int BuchungsMenge { get; set; }
        public int LieferMenge { get; set; }
        /// <summary>
        /// DesAdvMenge is the only quantity totalled onto the position; the other quantities have
        /// no sum there.
        /// </summary>
        public int DesAdvMenge { get; set; }
        public int DesAdvWeMenge { get; set; }
        public int DesAdvBestMenge { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal EkKosten { get; set; }
        public decimal EkLief { get; set; }
        public decimal VkWert { get; set; }
        public decimal VkAkt { get; set; }
        public decimal VkSoll { get; set; }
        /// <summary>
        /// Kurs and Waehrung exist on each size as well as on the position; nothing here keeps them
        /// in step.
        /// </summary>
        public decimal Kurs { get; set; }
        public string Waehrung { get; set; }
        public int KeyPrak { get; set; }
        public int KeyDadp { get; set; }
        public int KeyDadk { get; set; }
        public int KeyWpag { get; set; }
        public int KeyVert { get; set; }
        public bool Verteilt { get; set; }
        public int KeyAkez { get; set; }
        public string Kundenbestellung { get; set; }
    }
}
