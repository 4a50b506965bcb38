/*
 * Declares the Rvwb mapper contract, adding nothing to IDatenMapper<Rvwb>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRvwbMapper : IDatenMapper<Rvwb>
    {
    }
}
