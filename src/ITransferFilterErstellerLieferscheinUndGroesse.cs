/*
 * Wandle takes a TrfsPosition list and returns nothing. WhereKlausel and DatenParameter sit beside
 * it as settable properties.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {
    public interface ITransferFilterErstellerLieferscheinUndGroesse {

        Dictionary<string, object> DatenParameter { get; set; }

        string WhereKlausel { get; set; }

        void Wandle(IList<TrfsPosition> positionen);
    }
}
