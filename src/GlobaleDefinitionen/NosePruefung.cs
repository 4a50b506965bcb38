/*
 * Binds the generic Pruefung to Nose and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class NosePruefung : Pruefung<Nose>
    {
    }
}
