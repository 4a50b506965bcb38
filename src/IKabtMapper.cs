/*
 * Extends the generic mapper for Kabt with two HoleBonnsFuer overloads, each returning an
 * ObservableCollection of Kabt. One takes a KassenbonUebersichtFilterParameter and the other a
 * list of strings.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKabtMapper : IDatenMapper<Kabt>
    {
        ObservableCollection<Kabt> HoleBonnsFuer(ServerParameter serverParameter, KassenbonUebersichtFilterParameter filterwerte);
        ObservableCollection<Kabt> HoleBonnsFuer(ServerParameter serverParameter, IList<string> bonnrliste);
    }
}
