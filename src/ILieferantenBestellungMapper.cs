/*
 * Offers two loads that both return an ObservableCollection of LieferantenBestellung. One takes
 * many separate filter values: an int status, a nullable bearbeitungsDatum, several strings, a
 * flag and keySaison. The other takes a list of bestellnummern.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface ILieferantenBestellungMapper : IDatenMapper<LieferantenBestellung>
    {
        ObservableCollection<LieferantenBestellung> LadeAlleBestellungenFuerFilter(ServerParameter parameter, int status, DateTime? bearbeitungsDatum, string lieferantenArtikelnummer, string artikelnummer, string bestellEigenschaft, bool alleAuftragpositionenAnzeigen, string belegnummer, string modell, int keySaison);

        ObservableCollection<LieferantenBestellung> LadeBestellungenFuer(ServerParameter parameter, List<int> bestellnummern);
    }
}
