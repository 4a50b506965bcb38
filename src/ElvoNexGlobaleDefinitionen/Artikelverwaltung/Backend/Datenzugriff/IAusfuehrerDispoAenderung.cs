using ElvoNex.Datenzugriff;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    /// <summary>
    /// Writes new prices of an article line into the order (bpag, bpar).
    /// </summary>
    public interface IAusfuehrerDispoAenderung : ISpAusfuehrer<IBuchungsparameterDispoAenderung, BuchungsergebnisDispoAenderung>
    {
    }
}
