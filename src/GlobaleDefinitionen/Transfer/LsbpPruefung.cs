/*
 * Specialises Pruefung for Lsbp and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class LsbpPruefung : Pruefung<Lsbp>
    {
    }
}
