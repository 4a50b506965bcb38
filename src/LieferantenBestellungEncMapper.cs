/*
 * Variant of LieferantenBestellungMapper for encrypted address data. It fills the base SELECT's
 * format slots with SQL Server DECRYPTBYKEY expressions and the adrek table. It also runs every
 * statement through EncryptionMapperHelper after the base adjustment.
 */
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
    public class LieferantenBestellungEncMapper : LieferantenBestellungMapper
    {
        private const string _PlatzhalterTabelleAdre = "adrek";

        /// <summary>
        /// Decrypts the column, casts it to VARCHAR(60) and turns NULL into an empty string, so
        /// callers get '' when a value is missing or cannot be decrypted.
        /// </summary>
        private const string _PlatzhalterAdreName1 =
            "ISNULL(CAST(DECRYPTBYKEY(adre_name1) AS VARCHAR(60)), '')";

        private const string _PlatzhalterAdreName2 =
            "ISNULL(CAST(DECRYPTBYKEY(adre_name2) AS VARCHAR(60)), '')";

        private const string _PlatzhalterFirma =
            "ISNULL(CAST(DECRYPTBYKEY(adre_firma) AS VARCHAR(60)), '')";

        private const string _PlatzhalterFirma2 =
            "ISNULL(CAST(DECRYPTBYKEY(adre_firma2) AS VARCHAR(60)), '')";

        /// <summary>
        /// Slots {0}–{3} get the decrypting expressions and {4} gets the table name. Because
        /// string.Format is used, any literal braces in sqlSelect must be doubled.
        /// </summary>
        protected override string _ErsetzeAdressdatenInSelect(string sqlSelect)
        {
            return string.Format(
                sqlSelect,
                _PlatzhalterAdreName1,
                _PlatzhalterAdreName2,
                _PlatzhalterFirma,
                _PlatzhalterFirma2,
                _PlatzhalterTabelleAdre);
        }

        protected override string _PasseStatementAn(string statement)
        {
            // The base class's adjustment is applied first, and the helper then works on its
            // result.
            return EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }
    }
}
