/*
 * Checks Impr rows through Pruefung<Impr>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class ImprPruefung : Pruefung<Impr>
    {
    }
}
