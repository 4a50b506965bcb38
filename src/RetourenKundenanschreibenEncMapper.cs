/*
 * Builds the SQL for RetourenKundenanschreiben when address and contact data are stored encrypted.
 * The base mapper's select template gets DECRYPTBYKEY expressions in its placeholders, and its
 * address and salutation joins are pointed at the adrek and anrek tables. Every statement is
 * adapted by the base class first and then by EncryptionMapperHelper.
 */
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapperklasse für die Entität RetourenKundenanschreiben.
    /// </summary>
    public class RetourenKundenanschreibenEncMapper : RetourenKundenanschreibenMapper
    {
        #region Spaltenliste

        /// <summary>
        /// Each constant decrypts one column, casts it to a fixed text type and length, and aliases
        /// it to the plain column name, so the result set keeps the same column names.
        /// </summary>
        private const string _KdapName = "CAST(DECRYPTBYKEY(kdap_name) AS nvarchar(120)) AS kdap_name";
        private const string _KdapPosition = "CAST(DECRYPTBYKEY(kdap_position) AS nvarchar(50)) AS kdap_position";

        private const string _AdreName1 = "CAST(DECRYPTBYKEY(adre_name1) AS varchar(60)) AS adre_name1";
        private const string _AdreName2 = "CAST(DECRYPTBYKEY(adre_name2) AS varchar(60)) AS adre_name2";
        private const string _AdrePlz = "CAST(DECRYPTBYKEY(adre_plz) AS char(8)) AS adre_plz";
        private const string _AdreOrt = "CAST(DECRYPTBYKEY(adre_ort) AS char(30)) AS adre_ort";
        private const string _AdreStrasse = "CAST(DECRYPTBYKEY(adre_strasse) AS char(30)) AS adre_strasse";
        private const string _AdreHausnummer = "CAST(DECRYPTBYKEY(adre_Hausnummer) AS varchar(15)) AS adre_hausnummer";

        private const string _AdreFirma = "CAST(DECRYPTBYKEY(adre_firma) AS varchar(60)) AS adre_firma";
        private const string _AdreFirma2 = "CAST(DECRYPTBYKEY(adre_firma2) AS varchar(60)) AS adre_firma2";
        private const string _AdreInfix = "CAST(DECRYPTBYKEY(adre_infix) AS varchar(15)) AS adre_infix";
        private const string _AdreTitel = "CAST(DECRYPTBYKEY(adre_Titel) AS varchar(20)) AS adre_titel";

        private const string _AdrePofa = "CAST(DECRYPTBYKEY(adre_pofa) AS char(20)) AS adre_pofa";
        private const string _AdrePlzPofa = "CAST(DECRYPTBYKEY(adre_plzpofa) AS char(8)) AS adre_plzpofa";
        private const string _AdrePofaOrt = "CAST(DECRYPTBYKEY(adre_pofa_ort) AS varchar(30)) AS adre_pofa_ort";

        private const string _AnreKurz = "CAST(DECRYPTBYKEY(anre_Kurz) AS varchar(12)) AS anre_kurz";

        #endregion Spaltenliste

        #region Überschriebene Methoden der Basisklasse

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Arguments fill placeholders {0} to {15} by position, so this order must match the
            // template's select list; reordering would put decrypted values under the wrong
            // columns.
            _SqlSelectAlle = string.Format(_SqlSelectAlle,
                _KdapName,
                _KdapPosition,
                _AdreName1,
                _AdreName2,
                _AdrePlz,
                _AdreOrt,
                _AdreStrasse,
                _AdreHausnummer,
                _AdreFirma,
                _AdreFirma2,
                _AdreInfix,
                _AdreTitel,
                _AdrePofa,
                _AdrePlzPofa,
                _AdrePofaOrt,
                _AnreKurz);

            // Replace is case-sensitive and changes every occurrence, so a join spelled
            // differently in the template would stay on the plain table.
            _SqlSelectAlle = _SqlSelectAlle.Replace("LEFT JOIN dbo.adre", "LEFT JOIN dbo.adrek");
            _SqlSelectAlle = _SqlSelectAlle.Replace("LEFT JOIN dbo.anre", "LEFT JOIN dbo.anrek");

        }

        protected override string _PasseStatementAn(string statement)
        {
            // Base adaptation runs first, and the helper then works on its result.
            return EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }

        #endregion Überschriebene Methoden der Basisklasse
    }
}
