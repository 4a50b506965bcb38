using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Sale prices of price campaign positions.
    /// </summary>
    public interface IPmvkMapper : IDatenMapper<Pmvk>
    {
    }
}
