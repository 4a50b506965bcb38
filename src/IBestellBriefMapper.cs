/*
 * Declares the mapper contract for BestellBrief, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBestellBriefMapper : IDatenMapper<BestellBrief>
    {
    }
}
