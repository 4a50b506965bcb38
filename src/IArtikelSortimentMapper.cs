/*
 * Extends IDatenMapper<ArtikelSortiment> with one lookup returning an ObservableCollection for a
 * keyAgru/keyAaus pair.
 */
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IArtikelSortimentMapper : IDatenMapper<ArtikelSortiment>
    {
        ObservableCollection<ArtikelSortiment> HoleSortimente(ServerParameter parameter, int keyAgru, int keyAaus);
    }
}
