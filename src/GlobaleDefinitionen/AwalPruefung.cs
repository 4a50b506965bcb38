/*
 * Adds nothing to Pruefung<Awal>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class AwalPruefung : Pruefung<Awal>
    {
    }
}
