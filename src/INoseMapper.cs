/*
 * Declares the Nose mapper contract, adding nothing to IDatenMapper<Nose>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface INoseMapper : IDatenMapper<Nose>
    {
    }
}
