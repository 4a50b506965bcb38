/*
 * Declares one method mapping an AuswahlAbbildung list to an Auswahl list.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAuswahlenListeErsteller
    {
        IList<Auswahl> ErstelleAuswahlenListe(IList<AuswahlAbbildung> auswahlAbbildungsListe);
    }
}
