/*
 * Validates Pmvk elements with only the null check inherited from Pruefung.
 */
namespace GlobaleDefinitionen
{
    public class PmvkPruefung : Pruefung<Pmvk>
    {
    }
}
