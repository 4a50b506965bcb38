/*
 * Adds nothing to Pruefung<Dlie>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class DliePruefung : Pruefung<Dlie>
    {
    }
}
