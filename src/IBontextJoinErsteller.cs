using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den KassenBonUebersichtJoinFilterErsteller.
    /// </summary>
    public interface IBontextJoinErsteller
    {

        /// <summary>
        /// Returns a SQL join fragment built from the filter values.
        /// </summary>
        string ErstelleJoinAus(KassenbonUebersichtFilterParameter filterwerte);
    }
}
