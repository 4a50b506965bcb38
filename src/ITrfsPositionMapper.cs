/*
 * Extends IDatenMapper for TrfsPosition with three fetches and one export. The two
 * HoleAlleTransferPositionenFuer overloads differ by argument: a TrfsAuswahlFilterParameter or a
 * List of belegnummern.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{

    public interface ITrfsPositionMapper : IDatenMapper<TrfsPosition>
    {

        ObservableCollection<TrfsPosition> HoleAlleTransferPositionenFuer(ServerParameter parameter, TrfsAuswahlFilterParameter filter);

        /// <summary>
        /// Takes existing TrfsPosition items as the selection input.
        /// </summary>
        ObservableCollection<TrfsPosition> HoleTransferPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen);

        ObservableCollection<TrfsPosition> HoleAlleTransferPositionenFuer(ServerParameter serverParameter, List<string> belegnummern);

        /// <summary>
        /// Returns a FehlerObjekt rather than positions and takes a dateiname string.
        /// </summary>
        FehlerObjekt ErmittleUndSchreibeDaten(ServerParameter serverParameter, TrfsAuswahlFilterParameter filterParameter, string dateiname);
    }
}
