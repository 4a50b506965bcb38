/*
 * Declares the Kund mapper contract, adding nothing to IDatenMapper<Kund>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IKundMapper : IDatenMapper<Kund>
    {
    }
}
