/*
 * Extends IDatenMapper for Wpag with one filtered fetch and two updates over a sequence of Wpag
 * keys. The updates return FehlerObjekt instead of data.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{

    public interface IWpagMapper : IDatenMapper<Wpag>
    {

        ObservableCollection<Wpag> HoleZugeordneteMengeFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        FehlerObjekt AktualisiereVerteilschluessel(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert);

        /// <summary>
        /// Takes three single keys alongside the keyWpags sequence.
        /// </summary>
        FehlerObjekt AktualisiereZuordnungen(ServerParameter serverParameter, int keyWkop, int keyWpar, IEnumerable<int> keyWpags, int keyAkez);
    }
}
