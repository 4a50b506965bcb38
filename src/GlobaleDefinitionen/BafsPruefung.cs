/*
 * Adds nothing to Pruefung<Bafs>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class BafsPruefung : Pruefung<Bafs>
    {
    }
}
