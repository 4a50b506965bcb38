/*
 * Checks Imda rows through Pruefung<Imda>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class ImdaPruefung : Pruefung<Imda>
    {
    }
}
