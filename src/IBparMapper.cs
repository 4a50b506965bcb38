/*
 * Declares the mapper contract for Bpar, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBparMapper : IDatenMapper<Bpar>
    {
    }
}
