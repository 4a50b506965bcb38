using System;
using System.Data;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper {
    /// <summary>
    /// Diese Schnittstelle definiert Methoden um die Komponenten, welche in der Lage sind manuelle Artikel Größen anzulegen und zu prüfen.
    /// Die Umsetzung dient der SRP und ist als Utility Klasse zu verwenden.
    /// </summary>
    public interface IManuelleArtikelGroesseErsteller
    {
        /// <summary>
        /// Die Methode initalisiert den ArtikelGroesseErsteller für die weitere Verwendung.
        /// </summary>
        /// <param name="abfragenAusfuehrer">Diese Umsetzung dient der Ausführung der Abfragen und erstellung der Kommandozeilen</param>
        void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer);

        /// <summary>
        /// Nach der Initialisierung erstellt diese Methode das Objekt ManuellerArtikelGroesse und liefert dies zurück.
        /// </summary>
        /// <param name="datenSatz">Diese Parameter liefert die in der DB existierenden Webshop Attribute</param>
        /// <returns>Diese Methode führt die Erstellung der ManuellArtikelGröße durch und liefert diese zurück</returns>
        ManuellerArtikelGroesse Erstelle(IDataReader datenSatz);
    }
}
