/*
 * Supplies the base statement factory with the address name and company columns, which are
 * decrypted in SQL with DECRYPTBYKEY, cast to VARCHAR(60) and turned into an empty string when
 * NULL, plus the table name adrek. Every statement is then passed through
 * EncryptionMapperHelper.PasseStatementAn.
 */
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
    public class AnbPositionsMapperEncStatementFabrik : AnbPositionsMapperStatementFabrik
    {
        private const string _PlatzhalterTabelleAdre = "adrek";
        private const string _PlatzhalterAdreName1 = "ISNULL(CAST(DECRYPTBYKEY(adre_name1) AS VARCHAR(60)), '')";
        private const string _PlatzhalterAdreName2 = "ISNULL(CAST(DECRYPTBYKEY(adre_name2) AS VARCHAR(60)), '')";
        private const string _PlatzhalterFirma = "ISNULL(CAST(DECRYPTBYKEY(adre_firma) AS VARCHAR(60)), '')";
        private const string _PlatzhalterFirma2 = "ISNULL(CAST(DECRYPTBYKEY(adre_firma2) AS VARCHAR(60)), '')";
        public AnbPositionsMapperEncStatementFabrik()
        {
            _DefiniereSqlStatements(_PlatzhalterAdreName1, _PlatzhalterAdreName2, _PlatzhalterFirma, _PlatzhalterFirma2, _PlatzhalterTabelleAdre);

        }
        /// <summary>
        /// Leaves all statement adjustment to the shared encryption helper.
        /// </summary>
        public override string PasseStatementAn(string statement)
        {
            return EncryptionMapperHelper.PasseStatementAn(statement);
        }
    }
}
