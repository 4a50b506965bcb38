/*
 * Specialises Pruefung for Shbi and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class ShbiPruefung : Pruefung<Shbi>
    {
    }
}
