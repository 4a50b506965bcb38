using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// End date of a promotion of an article.
    /// </summary>
    public class KennzahlenWertePromotion : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public DateTime? LetztePromotion { get; set; }
    }
}
