/*
 * Extends IDatenMapper<Bafs> with two filtered lookups returning IList<Bafs>, one taking an
 * auftragsnr string and one without it.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den BafsMapper.
    /// </summary>
    public interface IBafsMapper : IDatenMapper<Bafs>
    {
        IList<Bafs> HoleAlleFuerAuftragsNrLieferant(ServerParameter parameter,
            IList<Filterkriterium> filter, string auftragsnr);

        IList<Bafs> HoleAlleOhneAuftragsNrLieferant(ServerParameter parameter,
            IList<Filterkriterium> filter);
    }
}
