/*
 * Adds nothing to Pruefung<Epza>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class EpzaPruefung : Pruefung<Epza>
    {
    }
}
