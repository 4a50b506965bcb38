/*
 * Extends the generic mapper for RetourePosition with a batch update and a single-position save,
 * both returning FehlerObjekt. The batch update runs over a list of keyRvwp and is driven by
 * RvwListenUpdate.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IRetourePositionMapper : IDatenMapper<RetourePosition>
    {
        FehlerObjekt UpdateListeRvwp(ServerParameter parameter, IList<int> keyRvwp, RvwListenUpdate updateParameter);
        FehlerObjekt SpeichereFuerKundenanschreiben(ServerParameter serverParameter, RetourePosition position);
    }
}
