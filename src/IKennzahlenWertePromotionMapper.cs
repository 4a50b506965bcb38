/*
 * Extends the generic mapper for KennzahlenWertePromotion with one query keyed by an int keyAgru,
 * returning a list.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKennzahlenWertePromotionMapper : IDatenMapper<KennzahlenWertePromotion>
    {
        IList<KennzahlenWertePromotion> HoleKennzahlenPromotion(ServerParameter serverParameter, int keyAgru);
    }
}
