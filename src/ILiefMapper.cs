/*
 * Declares the Lief mapper contract, adding nothing to IDatenMapper<Lief>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ILiefMapper : IDatenMapper<Lief>
    {
    }
}
