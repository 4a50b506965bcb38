/*
 * Extends the generic mapper for LieferantenBestellungDetails with one load that returns an
 * ObservableCollection. It takes a list of int bestellNummern, the alleAuftragpositionenAnzeigen
 * flag and three strings for article numbers and model.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface ILieferantenBestellungDetailsMapper : IDatenMapper<LieferantenBestellungDetails>
    {
        ObservableCollection<LieferantenBestellungDetails> LadeBestellungDetailsFuerFilter(ServerParameter parameter, List<int> bestellNummern, bool alleAuftragpositionenAnzeigen, string lieferantenArtikelNummer, string eigeneArtikelNummer, string artikelModell);
    }
}
