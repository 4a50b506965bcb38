/*
 * Declares a data mapper for Brie records that adds three filter-driven lookups to the generic
 * IDatenMapper contract. Each lookup takes the ServerParameter plus a list of Filterkriterium, and
 * two of them return observable collections of Brie.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IBrieMapper : IDatenMapper<Brie>
    {
        ObservableCollection<Brie> ErmittleAeanGeprueftDatenAnhandKeyBrik(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);
        /// <summary>
        /// The top argument is a nullable int, so callers may pass null; the interface itself puts
        /// no bound on it.
        /// </summary>
        ObservableCollection<Brie> ErmittleZuVerarbeitendeArtikelAnhandKeyBrik(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, int? top);
        /// <summary>
        /// Returns only a count as int, not the Brie records themselves.
        /// </summary>
        int ErmittleAnzahlNochZuVerarbeitendeArtikel(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);
    }
}
