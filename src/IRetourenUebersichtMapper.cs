/*
 * Extends the generic mapper for RetourenUebersicht with overview queries, status writes over
 * lists of keyRvwp, a MitBild flag and two parameterless methods that refresh SQL statements.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IRetourenUebersichtMapper : IDatenMapper<RetourenUebersicht>
    {
        /// <summary>
        /// Takes filters, Ferg result columns and ArtikellistenDefinitionen and returns an
        /// ObservableCollection. HoleRetourenFuerFilter takes only filters and returns an IList.
        /// </summary>
        ObservableCollection<RetourenUebersicht> HoleRetourenFuer(ServerParameter parameter, System.Collections.Generic.IList<Filterkriterium> filter, System.Collections.Generic.IList<Ferg> ergebnisSpalten, ArtikellistenDefinitionen listenDefinitionen);
        FehlerObjekt SetzeKundenStatus(ServerParameter parameter, System.Collections.Generic.IList<int> keyRvwp, int status);
        /// <summary>
        /// gutschrift and datum are nullable and may be passed as null; lieferantenAntwort is an
        /// int and kundeInformiert a flag.
        /// </summary>
        FehlerObjekt SetzeLieferantenantwort(ServerParameter parameter, System.Collections.Generic.IList<int> keyRvwp, decimal? gutschrift, System.DateTime? datum, int lieferantenAntwort, bool kundeInformiert);
        /// <summary>
        /// Takes a list of keyRvwp and returns a list of int keys.
        /// </summary>
        System.Collections.Generic.IList<int> HoleRvwpKeysMitStatusLieferantNichtErledigt(ServerParameter parameter, System.Collections.Generic.IList<int> keyRvwp);
        System.Collections.Generic.IList<RetourenUebersicht> HoleRetourenFuerFilter(ServerParameter parameter, System.Collections.Generic.IList<Filterkriterium> filter);
        bool MitBild { get; set; }
        /// <summary>
        /// Both refresh methods take no arguments and return nothing, so whatever they build from
        /// has to come from the implementation's own state.
        /// </summary>
        void AktualisiereSqlStatements();
        void AktualisiereSqlStatementsFuerCsv();
    }
}
