using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den BestellSortimentereMapper
    /// </summary>
    public interface IBestellSortimenteMapper : IDatenMapper<BestellSortimente>
    {
        /// <summary>
        /// Loads order assortments for the given branch.
        /// </summary>
        ObservableCollection<BestellSortimente> HoleAlleFuerParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili);
    }
}
