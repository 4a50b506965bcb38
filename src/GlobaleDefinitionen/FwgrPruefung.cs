/*
 * Checks Fwgr rows through Pruefung<Fwgr>, adding no rules of its own.
 */
namespace GlobaleDefinitionen
{
    public class FwgrPruefung : Pruefung<Fwgr>
    {
    }
}
