/*
 * Declares the mapper contract for BestellMandant, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBestellMandantMapper : IDatenMapper<BestellMandant>
    {
    }
}
