/*
 * Declares the mapper contract for Nosm objects, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Interfaces
{
    public interface INosmMapper : IDatenMapper<Nosm>
    {
    }
}
