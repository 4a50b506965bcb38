/*
 * Declares the Mwst mapper contract, adding nothing to IDatenMapper<Mwst>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IMwstMapper : IDatenMapper<Mwst>
    {
    }
}
