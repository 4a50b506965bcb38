/*
 * Extends the generic mapper for Etikettengroessen with one query keyed by an int keyAgru and a
 * byte keyAaus, returning an ObservableCollection.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IEtikettengroessenMapper : IDatenMapper<Etikettengroessen>
    {
        ObservableCollection<Etikettengroessen> HoleEtikettengroessen(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
