using System;

namespace ElvoNex.Backend.Basis
{
    /// <summary>
    /// For a database with encrypted columns (option 5010): a statement that decrypts with
    /// DECRYPTBYKEY runs between opening and closing the symmetric key of the database.
    /// </summary>
    public static class EncryptionMapperHelper
    {
        public const string SqlKeyOpen = "OPEN SYMMETRIC KEY ElvoNexSchluessel DECRYPTION BY CERTIFICATE ElvoNexZertifikat";
        public const string SqlKeyClose = "CLOSE SYMMETRIC KEY ElvoNexSchluessel";

        public static string PasseStatementAn(string statement)
        {
            if (statement == null || statement.IndexOf("DECRYPTBYKEY", StringComparison.OrdinalIgnoreCase) < 0) return statement;
            return SqlKeyOpen + ";\r\n" + statement + ";\r\n" + SqlKeyClose + ";";
        }
    }
}
