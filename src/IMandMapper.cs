/*
 * Declares the Mand mapper contract, adding nothing to IDatenMapper<Mand>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IMandMapper : IDatenMapper<Mand>
    {
    }
}
