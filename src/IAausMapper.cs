/*
 * Declares the mapper contract for Aaus, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAausMapper : IDatenMapper<Aaus>
    {
    }
}
