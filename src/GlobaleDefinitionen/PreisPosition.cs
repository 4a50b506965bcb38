using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The sale price (arvk) of a size position in a branch from a date, with the purchase price
    /// (arek) of that size position and date.
    /// </summary>
    public class PreisPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Arek Ek { get; set; }
        public Arvk Vk { get; set; }

        /// <summary>
        /// The last day before the next price of the same branch and size position; null for the
        /// latest price.
        /// </summary>
        public DateTime? GueltigBis { get; set; }
    }
}
