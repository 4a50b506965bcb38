/*
 * Declares the RvwKassenbonPosition mapper contract, adding nothing to the generic base.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRvwKassenbonPositionMapper : IDatenMapper<RvwKassenbonPosition>
    {
    }
}
