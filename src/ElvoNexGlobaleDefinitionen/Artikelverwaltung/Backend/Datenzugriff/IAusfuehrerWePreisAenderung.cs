using ElvoNex.Datenzugriff;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    /// <summary>
    /// Writes new prices of an article line into the goods receipt (wpag, bebw).
    /// </summary>
    public interface IAusfuehrerWePreisAenderung : ISpAusfuehrer<IBuchungsparameterWePreisAenderung, BuchungsergebnisWePreisAenderung>
    {
    }
}
