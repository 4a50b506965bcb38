#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Interface für die konkreten Klassen die für den ListenArtikel-Zugriff verantwortlich sind.
    /// </summary>
    public interface IListenArtikelMapper : IDatenMapper<ListenArtikel>
    {
        /// <summary>
        /// liefert Artikel anhand des Filterkriteriums
        /// </summary>
        /// <param name="serverParameter">Connection-String, aktuelle Mandant</param>
        /// <param name="filter">Filterkriterien</param>
        /// <returns>Liste mit Artikeln</returns>
        IList<ListenArtikel> SucheArtikelFuer(ServerParameter serverParameter, List<Filterkriterium> filter);

        /// <summary>
        /// liefert Bilder für Datensätze (Listenartikel) aus gegebener Keyagru-Liste
        /// </summary>
        /// <param name="serverParameter">Connection-String, aktuelle Mandant</param>
        /// <param name="keyAgruListe">Liste mit Keyagrus der Artikel deren Bilder zu holen sind</param>
        /// <returns>Bilderdatensauswahl</returns>
        IList<ListenArtikel> LadeBilderFuer(ServerParameter serverParameter, List<int> keyAgruListe);
        /// <summary>
        /// Returns manufacturer data for the Listenartikel records in the given Keyagru list.
        /// </summary>
        IList<ListenArtikel> LadeHerstellerdatenFuer(ServerParameter serverParameter, List<int> keyAgruListe);

        /// <summary>
        /// liefert Eigenschaftendatensätze Datensätze (Listenartikel) aus gegebener Keyagru-Liste
        /// </summary>
        /// <param name="serverParameter">Connection-String, aktuelle Mandant</param>
        /// <param name="keyAgruListe">Liste mit Keyagrus der Artikel deren Eigenschaften zu holen sind</param>
        /// <returns>Eigenschaftsdatensauswahl</returns>
        IList<ListenArtikel> LadeEingenschaftenFuer(ServerParameter serverParameter, List<int> keyAgruListe);
    }
}
