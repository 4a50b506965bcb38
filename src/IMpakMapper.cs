/*
 * Extends the generic mapper for Mpak with two list queries split by expiry, a head lookup by an
 * int keyMpap, and a method that returns the next sequence number as an int.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IMpakMapper : IDatenMapper<Mpak>
    {
        ObservableCollection<Mpak> HoleAlleNichtAbgelaufendenAktionen(ServerParameter serverParameter);
        ObservableCollection<Mpak> HoleAlleAbgelaufendenAktionen(ServerParameter serverParameter);
        Mpak HoleKopfFuer(ServerParameter serverParameter, int keyMpap);
        int ErmittleNaechsteLaufendeNummer(ServerParameter serverParameter);
    }
}
