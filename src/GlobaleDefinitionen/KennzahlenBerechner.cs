using System;

namespace GlobaleDefinitionen
{
    public class KennzahlenBerechner : IKennzahlenBerechner
    {
        /// <summary>
        /// Returns in percent of the sales, rounded to two places: 8 returns of 32 sales give 25.
        /// Without sales the quota is 0.
        /// </summary>
        public decimal BerechneRetourenquote(int onlineVerkauf, int onlineRuecknahme)
        {
            if (onlineVerkauf <= 0) return 0m;
            return Math.Round(onlineRuecknahme * 100m / onlineVerkauf, 2, MidpointRounding.AwayFromZero);
        }
    }
}
