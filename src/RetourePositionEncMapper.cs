/*
 * Builds the select for returns positions against encrypted contact-person and address columns. It
 * fills the inherited select template with decrypting expressions and points the template's
 * address join at the encrypted table. Each constant is a SQL fragment that decrypts one column
 * with DECRYPTBYKEY, casts it back to text and aliases it to the plain column name, so the result
 * has the same column names as the unencrypted select. Every statement passes through
 * EncryptionMapperHelper after the base adjustment.
 */
using System;

namespace ElvoNex.Datenzugriff
{
   public class RetourePositionEncMapper : RetourePositionMapper
    {
        /// <summary>
        /// DECRYPTBYKEY returns varbinary, so the cast type has to match the type the value had
        /// before encryption. The kdap columns are read as nvarchar and the adre columns as varchar
        /// or char; reading bytes with the wrong type yields wrong characters.
        /// </summary>
        private const string _KdapName                  = "CAST(DECRYPTBYKEY(kdap_name) AS nvarchar(120)) AS kdap_name";
        private const string _KdapPosition              = "CAST(DECRYPTBYKEY(kdap_position) AS nvarchar(50)) AS kdap_position";

        private const string _AdreName1                 = "CAST(DECRYPTBYKEY(adre_name1) AS varchar(60)) AS adre_name1";
        private const string _AdreName2                 = "CAST(DECRYPTBYKEY(adre_name2) AS varchar(60)) AS adre_name2";
        private const string _AdrePlz                   = "CAST(DECRYPTBYKEY(adre_plz) AS char(8)) AS adre_plz";
        private const string _AdreOrt                   = "CAST(DECRYPTBYKEY(adre_ort) AS char(30)) AS adre_ort";
        private const string _AdreStrasse               = "CAST(DECRYPTBYKEY(adre_strasse) AS char(30)) AS adre_strasse";
        private const string _AdreHausnummer            = "CAST(DECRYPTBYKEY(adre_Hausnummer) AS varchar(15)) AS adre_Hausnummer";
        private const string _AdreTitel                 = "CAST(DECRYPTBYKEY(adre_Titel) AS varchar(20)) AS adre_Titel";
        private const string _AdreInfix                 = "CAST(DECRYPTBYKEY(adre_infix) AS varchar(15)) AS adre_infix";
        private const string _AdreTelefon               = "CAST(DECRYPTBYKEY(adre_telefon) AS char(16)) AS adre_telefon";
        private const string _AdreEmail                 = "CAST(DECRYPTBYKEY(adre_email) AS char(80)) AS adre_email";
        private const string _AdreTelefax               = "CAST(DECRYPTBYKEY(adre_telefax) AS char(16)) AS adre_telefax";
        private const string _AdreMobiltex              = "CAST(DECRYPTBYKEY(adre_Mobiltel) AS varchar(16)) AS adre_Mobiltel";
        private const string _AdreFirma                 = "CAST(DECRYPTBYKEY(adre_firma) AS varchar(60)) AS adre_firma";
        private const string _AdreFirma2                = "CAST(DECRYPTBYKEY(adre_firma2) AS varchar(60)) AS adre_firma2";
        private const string _AdrePofa                  = "CAST(DECRYPTBYKEY(adre_pofa) AS char(20)) AS adre_pofa";
        private const string _AdrePlzPofa               = "CAST(DECRYPTBYKEY(adre_plzpofa) AS char(8)) AS adre_plzpofa";
        private const string _AdrePofaOrt               = "CAST(DECRYPTBYKEY(adre_pofa_ort) AS varchar(30)) AS adre_pofa_ort";

        /// <summary>
        /// Übergebenes Statement überprüfen und ggf. verändern. Hier werden ggf. Schlüssel geöffnet, die im Statement verwendet werden.
        /// </summary>
        protected override string _PasseStatementAn(string statement)
        {
            // The base adjustment runs first and the encryption helper works on its output.
            // DECRYPTBYKEY yields NULL when the matching symmetric key is not open in the session.
            return ElvoNex.Backend.Basis.EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }

        /// <summary>
        /// Definieren der Standard SQL Statements
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The nineteen fragments fill format items {0} to {18} of the inherited template by
            // position, so their order must follow the order of those items. Any brace in the
            // template that is not meant as a format item must be doubled, or string.Format
            // throws.
            _SqlSelectAlle = string.Format(_SqlSelectAlle, new object[]
            {
                _KdapName
                ,_KdapPosition
                ,_AdreName1
                ,_AdreName2
                ,_AdrePlz
                ,_AdreOrt
                ,_AdreStrasse
                ,_AdreHausnummer
                ,_AdreTitel
                ,_AdreInfix
                ,_AdreTelefon
                ,_AdreEmail
                ,_AdreTelefax
                ,_AdreMobiltex
                ,_AdreFirma
                ,_AdreFirma2
                ,_AdrePofa
                ,_AdrePlzPofa
                ,_AdrePofaOrt
            });
            // Replace changes every occurrence. Because the result still begins with the search
            // text, running this step a second time on the same string would produce dbo.adrekk.
            _SqlSelectAlle = _SqlSelectAlle.Replace("LEFT JOIN dbo.adre", "LEFT JOIN dbo.adrek");
        }
    }
}
