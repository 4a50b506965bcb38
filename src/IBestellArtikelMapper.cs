using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den BestellArtikelsMapper
    /// </summary>
    public interface IBestellArtikelMapper : IDatenMapper<BestellArtikel>
    {
        /// <summary>
        /// Loads order articles for the given branch.
        /// </summary>
        ObservableCollection<BestellArtikel> HoleAlleFuerParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili);
    }
}
