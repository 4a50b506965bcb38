/*
 * Declares the mapper contract for Adre, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAdreMapper : IDatenMapper<Adre>
    {
    }
}
