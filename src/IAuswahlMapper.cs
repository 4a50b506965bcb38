using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den AuswahlsMapper.
    /// </summary>
    public interface IAuswahlMapper : IDatenMapper<Auswahl>
    {
        /// <summary>
        /// Returns selections that match all the given criteria.
        /// </summary>
        ObservableCollection<Auswahl> HoleAuswahlenFuerFilter(ServerParameter parameter, System.Collections.Generic.IList<Filterkriterium> filterkriterien);
    }
}
