/*
 * Adds nothing to Pruefung and only fixes its type argument to Dkar.
 */
using ElvoNex.Tools.Datenbasis;
using GlobaleDefinitionen;

namespace ElvoNex.Backend.Datenzugriff
{
    public class DkarPruefung : Pruefung<Dkar>
    {
    }
}
