/*
 * Declares the mapper contract for Afsk, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAfskMapper : IDatenMapper<Afsk>
    {
    }
}
