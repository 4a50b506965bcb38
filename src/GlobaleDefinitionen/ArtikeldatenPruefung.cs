/*
 * Applies Pruefung<Artikeldaten> unchanged under a type of its own.
 */
namespace GlobaleDefinitionen
{
    public class ArtikeldatenPruefung : Pruefung<Artikeldaten>
    {
    }
}
