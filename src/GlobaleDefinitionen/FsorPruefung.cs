/*
 * Checks Fsor rows through Pruefung<Fsor>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class FsorPruefung : Pruefung<Fsor>
    {
    }
}
