/*
 * Adds nothing to Pruefung and only fixes its type argument to Epap.
 */
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung
{
    public class EpapPruefung : Pruefung<Epap>
    {
    }
}
