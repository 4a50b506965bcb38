/*
 * Declares a mapper contract for KundenanschreibenReportdaten, with no members of its own.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IRetourenKundenanschreibenMapper : IDatenMapper<KundenanschreibenReportdaten>
    {
    }
}
