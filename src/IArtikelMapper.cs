/*
 * Extends IDatenMapper<Artikel> with a writable BenutzerDarfEkPreisAnzeigen flag and three
 * queries: a string for the last edited article, a PreisPosition per article, size, keyFili and
 * start date, and a bool price-action check.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den ArtikelsMapper
    /// </summary>
    public interface IArtikelMapper : IDatenMapper<Artikel>
    {
        bool BenutzerDarfEkPreisAnzeigen { get; set; }
        string HoleZuletztBearbeitetenArtikel(ServerParameter parameter);
        PreisPosition HoleArtikelpreiseFuer(ServerParameter serverParameter, ArtikelSuche artikel, GroesseSuche groesse, int keyFili, DateTime abDatum);
        bool IstArtikelInPreisAktion(ServerParameter serverParameter, int keyAgru, int keyAaus, DateTime pruefDatum);
    }
}
