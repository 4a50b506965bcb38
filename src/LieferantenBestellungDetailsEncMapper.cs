/*
 * Reads the same supplier order details as its base mapper. The customer name and company columns
 * are decrypted with SQL Server's DECRYPTBYKEY, and they come from the adrek table instead of
 * adre. Every statement is passed through EncryptionMapperHelper after the base adjustment.
 */
using ElvoNex.Backend.Basis;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class LieferantenBestellungDetailsEncMapper : LieferantenBestellungDetailsMapper
    {
        private const string _PlatzhalterTabelleAdre = "adrek";
        /// <summary>
        /// Each decrypted value is cast to VARCHAR(60), and NULL becomes an empty string, so the
        /// customer-name concatenation in the base SQL never turns NULL.
        /// </summary>
        private const string _PlatzhalterAdreName1 = "ISNULL(CAST(DECRYPTBYKEY(adre_name1) AS VARCHAR(60)), '')";
        private const string _PlatzhalterAdreName2 = "ISNULL(CAST(DECRYPTBYKEY(adre_name2) AS VARCHAR(60)), '')";
        private const string _PlatzhalterFirma = "ISNULL(CAST(DECRYPTBYKEY(adre_firma) AS VARCHAR(60)), '')";
        private const string _PlatzhalterFirma2 = "ISNULL(CAST(DECRYPTBYKEY(adre_firma2) AS VARCHAR(60)), '')";

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {

            _DefiniereZusaetzlicheSqlStatements(_PlatzhalterAdreName1, _PlatzhalterAdreName2,
                _PlatzhalterFirma, _PlatzhalterFirma2, _PlatzhalterTabelleAdre);
        }

        protected override string _PasseStatementAn(string statement)
        {
            // The base adjustment runs first, and its result is what EncryptionMapperHelper
            // receives.
            return EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }
    }
}
