/*
 * Declares the mapper contract for Fges, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IFgesMapper : IDatenMapper<Fges>
    {
    }
}
