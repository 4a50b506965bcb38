/*
 * Declares the mapper contract for LieferantenBestellungPositionKundenbestellung, with no members
 * of its own.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ILieferantenBestellungPositionKundenbestellungMapper : IDatenMapper<LieferantenBestellungPositionKundenbestellung>
    {
    }
}
