using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den KassenBonUebersichtFilterErsteller.
    /// </summary>
    public interface IBontextFilterErsteller
    {
        /// <summary>
        /// Turns the filter values into filter criteria.
        /// </summary>
        IList<Filterkriterium> ErstelleFilterAus(KassenbonUebersichtFilterParameter filterwerte);
    }
}
