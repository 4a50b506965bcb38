/*
 * Declares the mapper contract for the WebService type Epap, nothing more.
 */
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public interface IEpapMapper : IDatenMapper<Epap>
    {
    }
}
