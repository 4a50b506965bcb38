/*
 * Declares the mapper contract for Awal, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAwalMapper : IDatenMapper<Awal>
    {
    }
}
