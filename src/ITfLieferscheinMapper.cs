/*
 * Extends IDatenMapper for TfLieferschein with three lookups, each taking server parameters, a
 * code string and a keyFili value.
 */
using System.Collections.ObjectModel;
using ElvoNex.Datenzugriff;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {

    public interface ITfLieferscheinMapper : IDatenMapper<TfLieferschein> {

        /// <summary>
        /// This lookup returns a single TfLieferschein, while the two below return
        /// ObservableCollection results.
        /// </summary>
        TfLieferschein HoleLieferscheinFuer(ServerParameter serverParameter, string lieferscheinbarcode, int keyFili);

        ObservableCollection<TfLieferschein> HoleLieferscheinUeberArtikel(ServerParameter serverParameter, string barcode, int keyFili);

        ObservableCollection<TfLieferschein> HoleLieferscheineUeberLagerplatz(ServerParameter serverParameter, string lagerplatzBarcode, int keyFili);
    }
}
