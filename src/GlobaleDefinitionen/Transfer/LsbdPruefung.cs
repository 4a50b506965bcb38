/*
 * Specialises Pruefung for Lsbd and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class LsbdPruefung : Pruefung<Lsbd>
    {
    }
}
