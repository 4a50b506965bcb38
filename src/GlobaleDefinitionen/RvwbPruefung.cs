/*
 * Specialises Pruefung for Rvwb and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class RvwbPruefung : Pruefung<Rvwb>
    {
    }
}
