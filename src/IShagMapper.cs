/*
 * Declares the Shag mapper contract, adding nothing to IDatenMapper<Shag>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IShagMapper : IDatenMapper<Shag>
    {
    }
}
