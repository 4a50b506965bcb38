/*
 * Validates Pmap elements with only the null check inherited from Pruefung.
 */
namespace GlobaleDefinitionen
{
    public class PmapPruefung : Pruefung<Pmap>
    {
    }
}
