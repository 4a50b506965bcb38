/*
 * Declares the mapper contract for Kabk, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IKabkMapper : IDatenMapper<Kabk>
    {
    }
}
