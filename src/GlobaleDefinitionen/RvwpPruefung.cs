/*
 * Specialises Pruefung for Rvwp and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class RvwpPruefung : Pruefung<Rvwp>
    {
    }
}
