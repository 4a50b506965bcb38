/*
 * Holds the summed quantity and the purchase and sale values of one kind of stock booking for an
 * article. Net and gross values sit side by side, along with the dates of the last sale and the
 * last order.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Sums of the stock bookings of an article for one kind of key figure.
    /// </summary>
    public class KennzahlenWerteBkor : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// Names the kind of booking that the sums belong to.
        /// </summary>
        public BkorWerte Bestandsart { get; set; }
        public decimal Menge { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal VkAuswertNetto { get; set; }
        public decimal VkAuswertBrutto { get; set; }
        public decimal VkSollNetto { get; set; }
        public decimal VkSollBrutto { get; set; }
        public decimal VkAktNetto { get; set; }
        public decimal VkAktBrutto { get; set; }
        public decimal VkIstNetto { get; set; }
        public decimal VkIstBrutto { get; set; }
        public decimal BtEkWert { get; set; }
        public decimal VerkaufBzwRetourenMenge { get; set; }
        public byte Buchart { get; set; }
        /// <summary>
        /// Nullable for both dates, so a row may have no such sale or order booked.
        /// </summary>
        public DateTime? LetztesVerkaufsdatum { get; set; }
        public DateTime? LetztesBestelldatum { get; set; }
    }
}
