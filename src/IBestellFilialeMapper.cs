/*
 * Declares the mapper contract for BestellFiliale, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBestellFilialeMapper : IDatenMapper<BestellFiliale>
    {
    }
}
