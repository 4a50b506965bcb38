/*
 * Binds the generic Pruefung to Nosl and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class NoslPruefung : Pruefung<Nosl>
    {
    }
}
