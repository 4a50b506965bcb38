/*
 * Turns the base selection query into one that decrypts its placeholder columns with SQL Server's
 * DECRYPTBYKEY and joins adrek and anrek instead of adre and anre. Each decrypting expression is
 * cast back to a character type and aliased to the column name the base class passes to
 * _ErmittleWert, so the base row reading and list building run unchanged.
 */
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
    public class AuswahlEncMapper : AuswahlMapper
    {
        /// <summary>
        /// Each alias must stay identical to the base constant of the same name, including case as
        /// in adre_Initials, because the base class reads the value under that name.
        /// </summary>
        private const string _KundKurz = "CAST(DECRYPTBYKEY(kund_kurz) AS varchar(12)) AS kund_kurz";
        private const string _AnreKurz = "CAST(DECRYPTBYKEY(anre_kurz) AS varchar(30)) AS anre_kurz";
        private const string _AdreOrt = "CAST(DECRYPTBYKEY(adre_ort) AS char(30)) AS adre_ort";
        private const string _AdreTelefon = "CAST(DECRYPTBYKEY(adre_telefon) AS char(16)) AS adre_telefon";
        private const string _AdreEmail = "CAST(DECRYPTBYKEY(adre_email) AS char(80)) AS adre_email";
        private const string _AdreFirma = "CAST(DECRYPTBYKEY(adre_firma) AS varchar(60)) AS adre_firma";
        private const string _AdreFirma2 = "CAST(DECRYPTBYKEY(adre_firma2) AS varchar(60)) AS adre_firma2";
        private const string _AdreTitel = "CAST(DECRYPTBYKEY(adre_titel) AS varchar(20)) AS adre_titel";
        private const string _AdreName1 = "CAST(DECRYPTBYKEY(adre_name1) AS varchar(60)) AS adre_name1";
        private const string _AdreName2 = "CAST(DECRYPTBYKEY(adre_name2) AS varchar(60)) AS adre_name2";
        private const string _AdrePofa = "CAST(DECRYPTBYKEY(adre_pofa) AS char(20)) AS adre_pofa";
        private const string _AdrePlzPofa = "CAST(DECRYPTBYKEY(adre_plzpofa) AS char(8)) AS adre_plzpofa";
        private const string _AdrePofaOrt = "CAST(DECRYPTBYKEY(adre_pofa_ort) AS varchar(30)) AS adre_pofa_ort";
        private const string _AdreStrasse = "CAST(DECRYPTBYKEY(adre_strasse) AS char(30)) AS adre_strasse";
        private const string _AdreHausnummer = "CAST(DECRYPTBYKEY(adre_Hausnummer) AS varchar(15)) AS adre_hausnummer";
        private const string _AdrePlz = "CAST(DECRYPTBYKEY(adre_plz) AS char(8)) AS adre_plz";
        private const string _AdreInfix = "CAST(DECRYPTBYKEY(adre_infix) AS varchar(15)) AS adre_infix";
        private const string _AdreInitials = "CAST(DECRYPTBYKEY(adre_Initials) AS varchar(15)) AS adre_Initials";
        private const string _KdapName = "CAST(DECRYPTBYKEY(kdap_name) AS nvarchar(120)) AS kdap_name";
        private const string _KdapPosition = "CAST(DECRYPTBYKEY(kdap_position) AS nvarchar(50)) AS kdap_position";
        /// <summary>
        /// The base adjustment runs first, and EncryptionMapperHelper then works on its result.
        /// </summary>
        protected override string _PasseStatementAn(string statement)
        {
            return EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The base override is not called here, because it would fill the placeholders with
            // plain names and this string.Format would then find none left. Here {15} and {16} get
            // adre_ort and adre_plz, the reverse of the base order.
            _SqlSelectAuswahlen = string.Format(_SqlSelectAuswahlen, _KundKurz, _AnreKurz, _AdreOrt,
            _AdreTelefon, _AdreEmail, _AdreFirma, _AdreFirma2, _AdreTitel, _AdreName1, _AdreName2,
            _AdrePofa, _AdrePlzPofa, _AdrePofaOrt, _AdreStrasse, _AdreHausnummer, 
            _AdreOrt, _AdrePlz, _AdreInfix, _AdreInitials, _KdapName, _KdapPosition);
            // Only the join targets change; every adre_ and anre_ column reference stays as it is,
            // so adrek and anrek must expose the same column names.
            _SqlSelectAuswahlen = _SqlSelectAuswahlen.Replace("LEFT JOIN dbo.adre", "LEFT JOIN dbo.adrek");
            _SqlSelectAuswahlen = _SqlSelectAuswahlen.Replace("LEFT JOIN dbo.anre", "LEFT JOIN dbo.anrek");
        }
    }
}
