/*
 * Extends the generic mapper for Pmak with three head-data list queries (all, not expired,
 * expired), a next-sequence-number query and a lookup by keyPmak.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IPmakMapper : IDatenMapper<Pmak>
    {
        ObservableCollection<Pmak> HoleAlleKopfdaten(ServerParameter serverParameter);
        ObservableCollection<Pmak> HoleAlleNichtAbgelaufendenKopfdaten(ServerParameter serverParameter);
        ObservableCollection<Pmak> HoleAlleAbgelaufendenKopfdaten(ServerParameter serverParameter);
        int ErmittleNaechsteLaufendeNummer(ServerParameter serverParameter);
        /// <summary>
        /// Returns an ObservableCollection rather than a single Pmak, unlike
        /// IMpakMapper.HoleKopfFuer.
        /// </summary>
        ObservableCollection<Pmak> HoleKopfFuer(ServerParameter serverParameter, int keyPmak);
    }
}
