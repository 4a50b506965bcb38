/*
 * Extends the generic mapper for Rvwp with status and credit writes and with reads by a keyRvwp
 * list passed as one string. It also adds a figures query and a return-quantity query against a
 * named table.
 */
using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen.Artikel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRvwpMapper : IDatenMapper<Rvwp>
    {
        void AktualisiereRetoureNachDemDrucken(ServerParameter serverParameter, int keyRvwp, string retourennummer, int posnr, byte statusLieferant);
        void SetzeStatusLieferant(ServerParameter serverParameter, int keyRvwp, byte statusLieferant);
        /// <summary>
        /// keyRvwpListe is a single string rather than a list, as in HoleWerteFuer, and keyWunsch
        /// is nullable.
        /// </summary>
        void SetzeStatusLieferantZurueck(ServerParameter serverParameter, string keyRvwpListe, int? keyWunsch);
        IList<Rvwp> HoleWerteFuer(ServerParameter serverParameter, string keyRvwpListe);
        void SpeichereGutschrift(ServerParameter serverParameter, IList<Rvwp> elemente);
        /// <summary>
        /// This method and UpdateGutschein return a FehlerObjekt, while the status setters and
        /// SpeichereGutschrift return void.
        /// </summary>
        FehlerObjekt UpdateListeRvwp(ServerParameter serverParameter, IList<Rvwp> elemente);
        /// <summary>
        /// keyGuts, gutscheinwert and antwortart are all nullable.
        /// </summary>
        FehlerObjekt UpdateGutschein(ServerParameter serverParameter, int keyRvwp, int? keyGuts, decimal? gutscheinwert, byte? antwortart);
        /// <summary>
        /// Returns one KennzahlenWerteRvwp for an int and byte key pair.
        /// </summary>
        KennzahlenWerteRvwp HoleKennzahlenWerte(ServerParameter serverParameter, int keyAagru, byte keyAaus);
        /// <summary>
        /// Passes the table name as a string together with a list of filter criteria.
        /// </summary>
        IList<Rvwp> HoleRetourenmenge(ServerParameter parameter, string tabellenname, IList<Filterkriterium> filterZeitraum);
    }
}
