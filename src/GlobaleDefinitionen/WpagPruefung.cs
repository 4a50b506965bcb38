/*
 * Specialises Pruefung for Wpag and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class WpagPruefung : Pruefung<Wpag>
    {
    }
}
