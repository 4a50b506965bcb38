/*
 * Declares the mapper contract for Kass, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IKassMapper : IDatenMapper<Kass>
    {
    }
}
