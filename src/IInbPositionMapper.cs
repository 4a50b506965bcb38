/*
 * Declares the mapper contract for InbPosition, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IInbPositionMapper : IDatenMapper<InbPosition>
    {
    }
}
