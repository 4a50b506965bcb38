/*
 * Builds one ManuellerArtikel from an IDataReader. It also accepts an IAbfragenAusfuehrer through
 * InitialisiereAbfragenAusfuehrer.
 */
using System.Data;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public interface IManuelleArtikelErsteller
    {
        void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer);
        ManuellerArtikel Erstelle(IDataReader reader);
    }
}
