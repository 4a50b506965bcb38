/*
 * Declares the RetourenBelegartikel mapper contract, adding nothing to the generic base.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRetourenBelegartikelMapper : IDatenMapper<RetourenBelegartikel>
    {
    }
}
