/*
 * Lists the catalogue-article property kinds; with no explicit values they run from 0 (GehorPzn1)
 * to 28 (Material1).
 */
namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// The properties of a catalogue article.
    /// </summary>
    public enum Artikeleigenschaft
    {
        GehorPzn1,
        Marke,
        Fkt,
        Fes,
        Fon,
        Fun,
        Preis,
        Libezber,
        Lianr,
        Sohle,
        Erlebnis,
        Absatz,
        Futter,
        Weite,
        Form,
        Farbe,
        Material,
        Branche,
        Ggruppe,
        Hersteller,
        Status,
        Liefersaison,
        Vertriebskundennr,
        Herkunftsland,
        FarbeArtikel,
        Mwstsatz,
        Kommentar,
        Lagerplatznr,
        /// <summary>
        /// Material1 is its own member (28), distinct from Material (16). Inserting a member shifts
        /// every later number.
        /// </summary>
        Material1
    }
}
