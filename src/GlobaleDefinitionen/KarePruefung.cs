/*
 * Checks Kare rows through Pruefung<Kare>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class KarePruefung : Pruefung<Kare>
    {
    }
}
