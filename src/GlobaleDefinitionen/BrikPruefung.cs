/*
 * Adds nothing to Pruefung<Brik>; it only fixes the checked type.
 */
namespace GlobaleDefinitionen
{
    public class BrikPruefung : Pruefung<Brik>
    {
    }
}
