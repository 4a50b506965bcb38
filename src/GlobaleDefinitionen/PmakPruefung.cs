/*
 * Validates Pmak elements with only the null check inherited from Pruefung.
 */
namespace GlobaleDefinitionen
{
    public class PmakPruefung : Pruefung<Pmak>
    {
    }
}
