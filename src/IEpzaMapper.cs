/*
 * Declares the mapper contract for Epza, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IEpzaMapper : IDatenMapper<Epza>
    {
    }
}
