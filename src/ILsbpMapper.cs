/*
 * Extends the generic mapper for Lsbp with three position lookups. One takes a lieferschein string
 * and returns an IList. The other two each take a list of TrfsPosition and return an
 * ObservableCollection, split into Versand and Empfang.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface ILsbpMapper : IDatenMapper<Lsbp>
    {
        IList<Lsbp> HolePositionenFuer(ServerParameter parameter, string lieferschein);
        ObservableCollection<Lsbp> HoleVersandPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen);
        ObservableCollection<Lsbp> HoleEmpfangPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen);
    }
}
