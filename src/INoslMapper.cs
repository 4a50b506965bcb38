/*
 * Declares the Nosl mapper contract, adding nothing to IDatenMapper<Nosl>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface INoslMapper : IDatenMapper<Nosl>
    {
    }
}
