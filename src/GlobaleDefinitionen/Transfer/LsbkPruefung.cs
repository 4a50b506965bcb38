/*
 * Specialises Pruefung for Lsbk and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class LsbkPruefung : Pruefung<Lsbk>
    {
    }
}
