/*
 * Applies Pruefung<Afsg> unchanged under a type of its own.
 */
namespace GlobaleDefinitionen
{
    public class AfsgPruefung : Pruefung<Afsg>
    {
    }
}
