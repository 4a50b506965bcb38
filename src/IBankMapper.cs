/*
 * Declares the mapper contract for Bank, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBankMapper : IDatenMapper<Bank>
    {
    }
}
