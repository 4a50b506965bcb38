/*
 * Declares the Lsbk mapper contract, adding nothing to IDatenMapper<Lsbk>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ILsbkMapper : IDatenMapper<Lsbk>
    {
    }
}
