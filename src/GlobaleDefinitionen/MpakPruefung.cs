/*
 * Binds the generic Pruefung to Mpak and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class MpakPruefung : Pruefung<Mpak>
    {
    }
}
