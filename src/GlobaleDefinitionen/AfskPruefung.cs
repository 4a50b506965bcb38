/*
 * Applies Pruefung<Afsk> unchanged under a type of its own.
 */
namespace GlobaleDefinitionen
{
    public class AfskPruefung : Pruefung<Afsk>
    {
    }
}
