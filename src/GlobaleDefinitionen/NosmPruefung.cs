/*
 * Validates Nosm elements with only the null check inherited from Pruefung.
 */
namespace GlobaleDefinitionen
{
    public class NosmPruefung : Pruefung<Nosm>
    {
    }
}
