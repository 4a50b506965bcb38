using System.Collections.Generic;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    /// <summary>
    /// New prices of an article line for the order (bpag, bpar), one position per size.
    /// </summary>
    public interface IBuchungsparameterDispoAenderung
    {
        int KeyAgru { get; }
        byte KeyAaus { get; }
        int BestNr { get; }
        int LfdNr { get; }
        string Waehrung { get; }
        IList<BuchungsparameterDispoAenderungPosition> Positionen { get; }
    }
}
