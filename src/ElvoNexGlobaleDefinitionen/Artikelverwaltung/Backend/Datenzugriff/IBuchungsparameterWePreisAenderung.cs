using System.Collections.Generic;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    /// <summary>
    /// New prices of an article line for the goods receipt (wpag, bebw), one position per size.
    /// </summary>
    public interface IBuchungsparameterWePreisAenderung
    {
        int KeyAgru { get; }
        byte KeyAaus { get; }
        int KeyWkop { get; }
        IList<BuchungsparameterWePreisAenderungPosition> Positionen { get; }
    }
}
