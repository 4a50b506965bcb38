#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Einstellungenverwaltung;

#endregion

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Interface für die konkreten Klassen die für den Mas Artikel-Übersichtzugriff verantwortlich sind.
    /// </summary>
    public interface IMasArtikelUebersichtMapper : IDatenMapper<MasArtikelUebersicht>
    {
        /// <summary>
        /// This is a settable int with no bounds in the interface, so any limit, and how zero or
        /// negative values are treated, is left to the implementation.
        /// </summary>
        int MaximaleAnzahlErgebnisse { get; set; }

        /// <summary>
        /// Takes filter criteria, a list of Aein entries from Einstellungenverwaltung as result
        /// columns, and ArtikellistenDefinitionen. These are the same kinds of input that
        /// IMasUebersichtSqlErsteller.Erstelle receives.
        /// </summary>
        ObservableCollection<MasArtikelUebersicht> HoleArtikelUebersichtFuer(ServerParameter parameter,
                                                                             IList<Filterkriterium> filter,
                                                                             IList<Aein> ergebnisSpalten,
                                                                             ArtikellistenDefinitionen listenDefinitionen);
    }
}
