/*
 * Declares the Shbi mapper contract, adding nothing to IDatenMapper<Shbi>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IShbiMapper : IDatenMapper<Shbi>
    {
    }
}
