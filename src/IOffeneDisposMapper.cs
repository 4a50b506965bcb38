/*
 * Extends the generic mapper for OffeneDispos with two queries that both return
 * ObservableCollections. One is keyed by keyAgru and a byte keyAaus, the other by an int keylief.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IOffeneDisposMapper : IDatenMapper<OffeneDispos>
    {
        ObservableCollection<OffeneDispos> HoleOffeneDispos(ServerParameter serverParameter, int keyAgru, byte keyAaus);
        ObservableCollection<OffeneDispos> HoleOffeneDisposVonLieferant(ServerParameter serverParameter, int keylief);
    }
}
