#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Interface für die konkreten Klassen die für den Imda Zugriff verantwortlich sind.
    /// </summary>
    public interface IImdaMapper : IDatenMapper<Imda>
    {
        /// <summary>
        /// Holt alle Datensätze aus imda für die Nachbearbeitung.
        /// Dies sind alle Datensätze, die von Import nicht verarbeitet werden.
        /// oder Artikel die nicht vorhanden waren und diese beim nachdurchlauf vorhanden sind.
        /// oder Artikel die fehlerhaft oder ungeprüft waren
        /// </summary>
        /// <param name="filter">Filterkriterien</param>
        ObservableCollection<Imda> HoleAlleFuerNachbearbeitung(ServerParameter serverParameter, IList<Filterkriterium> filter);

        /// <summary>
        /// Setzt den Status für einen Datensatz anhand aller notwendigen Parameter.
        /// </summary>
        /// <param name="status">Der neu zu setzende Status</param>
        /// <param name="importTyp">Der Import Typ wird benötigt um im SQL Statement einen zusatzwert einzufügen.</param>
        FehlerObjekt SetzeStatusFuer(ServerParameter serverParameter, byte status, byte importTyp, int importNummer, int satzNummer);

        /// <summary>
        /// Ermittelt die Anzahl der Datensätze in der Imda
        /// </summary>
        /// <returns>Anzahl der Datensätze.</returns>
        int HoleAnzahl(ServerParameter serverParameter);
    }
}
