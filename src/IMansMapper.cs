/*
 * Declares the Mans mapper contract, adding nothing to IDatenMapper<Mans>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IMansMapper : IDatenMapper<Mans>
    {
    }
}
