/*
 * Declares the Lsbd mapper contract, adding nothing to IDatenMapper<Lsbd>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ILsbdMapper : IDatenMapper<Lsbd>
    {
    }
}
