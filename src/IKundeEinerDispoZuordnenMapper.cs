/*
 * Extends the generic mapper for KundeEinerDispoZuordnenPosition with one query keyed by an int
 * keyAgru and a byte keyAaus, returning an ObservableCollection.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKundeEinerDispoZuordnenMapper : IDatenMapper<KundeEinerDispoZuordnenPosition>
    {
        ObservableCollection<KundeEinerDispoZuordnenPosition> HoleOffeneDisposOhneKundenzuordnung(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
