/*
 * Verarbeite takes an IDataReader and returns nothing. Results are exposed only through the
 * settable ManuelleArtikel list, and an IAbfragenAusfuehrer is passed in through
 * InitialisiereAbfragenAusfuehrer.
 */
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public interface IManuelleArtikelWandler
    {
        IList<ManuellerArtikel> ManuelleArtikel { get; set; }
        void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer);
        void Verarbeite(IDataReader datenSatz);
    }
}
