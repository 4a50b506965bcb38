using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Open goods-receipt positions, grouped with their sizes, for matching with invoices.
    /// </summary>
    public interface IInvWareneingangMapper : IDatenMapper<InvWareneingang>
    {
    }
}
