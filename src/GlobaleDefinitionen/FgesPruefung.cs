/*
 * Checks Fges rows through Pruefung<Fges>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class FgesPruefung : Pruefung<Fges>
    {
    }
}
