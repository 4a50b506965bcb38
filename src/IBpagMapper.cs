/*
 * Declares the mapper contract for Bpag, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBpagMapper : IDatenMapper<Bpag>
    {
    }
}
