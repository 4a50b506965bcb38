/*
 * Declares the mapper contract for Fili, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IFiliMapper : IDatenMapper<Fili>
    {
    }
}
