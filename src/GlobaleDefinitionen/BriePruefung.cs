/*
 * Adds nothing to Pruefung<Brie>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class BriePruefung : Pruefung<Brie>
    {
    }
}
