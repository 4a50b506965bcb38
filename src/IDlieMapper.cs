/*
 * Declares the mapper contract for Dlie, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDlieMapper : IDatenMapper<Dlie>
    {
    }
}
