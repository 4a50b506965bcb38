/*
 * Extends the generic mapper for Order with one query driven by an OrderFilterParameter, returning
 * an ObservableCollection.
 */
#region

using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IOrderMapper : IDatenMapper<Order>
    {
        ObservableCollection<Order> HoleAlleFuerParameter(ServerParameter serverParameter, OrderFilterParameter parameter);
    }
}
