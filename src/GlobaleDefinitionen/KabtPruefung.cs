/*
 * Checks Kabt rows through Pruefung<Kabt>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class KabtPruefung : Pruefung<Kabt>
    {
    }
}
