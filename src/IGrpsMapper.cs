/*
 * Declares the mapper contract that GrpsMapper implements for Grps, nothing more.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IGrpsMapper : IDatenMapper<Grps>
    {
    }
}
