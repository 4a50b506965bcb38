/*
 * Declares the mapper contract for Afsg, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAfsgMapper : IDatenMapper<Afsg>
    {
    }
}
