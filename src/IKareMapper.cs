/*
 * Declares the mapper contract for Kare, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IKareMapper : IDatenMapper<Kare>
    {
    }
}
