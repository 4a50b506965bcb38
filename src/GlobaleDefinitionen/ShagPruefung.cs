/*
 * Specialises Pruefung for Shag and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class ShagPruefung : Pruefung<Shag>
    {
    }
}
