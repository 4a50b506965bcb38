/*
 * Builds one size entry from the row the reader is on. It reads the AEAN_EAN13,
 * AEAN_ORIGINALGROESSE, EK_BRUTTO, VK_SOLL and MANS_HAUSWAER columns through a shared query
 * executor. InitialisiereAbfragenAusfuehrer must run before Erstelle, or the reads fail on a null
 * field.
 */
using System.Data;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    public class ManuelleArtikelGroesseErsteller : IManuelleArtikelGroesseErsteller
    {
        protected IAbfragenAusfuehrer _AbfragenAusfuehrer;

        public void InitialisiereAbfragenAusfuehrer(IAbfragenAusfuehrer abfragenAusfuehrer)
        {
            _AbfragenAusfuehrer = abfragenAusfuehrer;
        }

        public ManuellerArtikelGroesse Erstelle(IDataReader datenSatz)
        {
            return _ErstelleGroesse(datenSatz);
        }

        private ManuellerArtikelGroesse _ErstelleGroesse(IDataReader datenSatz)
        {
            // The reader is not advanced here; the caller positions it, so each call yields
            // exactly one size for the current row.
            return new ManuellerArtikelGroesse
            {
                Ean = _AbfragenAusfuehrer.ErmittleWert<string>(datenSatz, "AEAN_EAN13"),
                Groesse = _AbfragenAusfuehrer.ErmittleWert<string>(datenSatz, "AEAN_ORIGINALGROESSE"),
                EkBrutto = _AbfragenAusfuehrer.ErmittleWert<decimal>(datenSatz, "EK_BRUTTO"),
                VkSoll = _AbfragenAusfuehrer.ErmittleWert<decimal>(datenSatz, "VK_SOLL"),
                Waehrung = _AbfragenAusfuehrer.ErmittleWert<string>(datenSatz, "MANS_HAUSWAER")
            };
        }
    }
}
