/*
 * Declares the mapper contract for Fwgr, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IFwgrMapper : IDatenMapper<Fwgr>
    {
    }
}
