/*
 * Extends the generic mapper for InvRechnungskopf with two methods that return a FehlerObjekt. One
 * is addressed by an int keyIvod and a short keyIvok, the other by a filter list.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IInvRechnungskopfMapper : IDatenMapper<InvRechnungskopf>
    {
        FehlerObjekt SetzeAufErledigt(ServerParameter serverParameter, int keyIvod, short keyIvok);
        FehlerObjekt SetzeZurueck(ServerParameter serverParameter, List<Filterkriterium> filter);
    }
}
