/*
 * Adds nothing to Pruefung<Bpla>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class BplaPruefung : Pruefung<Bpla>
    {
    }
}
