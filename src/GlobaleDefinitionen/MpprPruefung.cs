/*
 * Binds the generic Pruefung to Mppr and adds no members of its own.
 */
namespace GlobaleDefinitionen
{
    public class MpprPruefung : Pruefung<Mppr>
    {
    }
}
