/*
 * Declares the Pers mapper contract, adding nothing to IDatenMapper<Pers>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IPersMapper : IDatenMapper<Pers>
    {
    }
}
