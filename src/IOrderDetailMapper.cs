/*
 * Declares the OrderDetail mapper contract, adding nothing to the generic base.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IOrderDetailMapper : IDatenMapper<OrderDetail>
    {
    }
}
