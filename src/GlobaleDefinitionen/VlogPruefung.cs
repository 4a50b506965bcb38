/*
 * Specialises Pruefung for Vlog and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class VlogPruefung : Pruefung<Vlog>
    {
    }
}
