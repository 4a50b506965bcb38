/*
 * Supplies the receipt-position select in a variant that reads the customer short name, address
 * and contact-person columns through DECRYPTBYKEY and joins the encrypted address table adrek
 * instead of adre. It reuses the base class's template builder and changes only the arguments, so
 * column aliases, joins and ordering stay identical to the plain mapper. Initialization installs a
 * factory for list processing that carries the key open and close statements. Each statement is
 * routed through EncryptionMapperHelper after the base adjustment.
 */
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
   public class RvwKassenbonPositionEncMapper : RvwKassenbonPositionMapper
    {
        #region Platzhalter SQL-Definitionen

        /// <summary>
        /// Unlike the returns mapper's constants, these fragments carry no alias. The template
        /// already writes AS Kunde, AS Name1 and so on after each format item, so an alias here
        /// would produce invalid SQL.
        /// </summary>
        private const string _PlatzhalterKundKurz = "CAST(DECRYPTBYKEY(kund_kurz) AS CHAR(12))";
        private const string _PlatzhalterAdreName1 = "CAST(DECRYPTBYKEY(adre_name1) AS varchar(60))";
        private const string _PlatzhalterAdreName2 = "CAST(DECRYPTBYKEY(adre_name2) AS varchar(60))";
        private const string _PlatzhalterAdrePlz = "CAST(DECRYPTBYKEY(adre_plz) AS char(8))";
        private const string _PlatzhalterAdreOrt = "CAST(DECRYPTBYKEY(adre_ort) AS char(30))";
        private const string _PlatzhalterAdreStrasse = "CAST(DECRYPTBYKEY(adre_strasse) AS char(30))";
        private const string _PlatzhalterAdreHausnummer = "CAST(DECRYPTBYKEY(adre_Hausnummer) AS varchar(15))";
        private const string _PlatzhalterAdreTelefon = "CAST(DECRYPTBYKEY(adre_telefon) AS char(16))";
        private const string _PlatzhalterAdreEmail = "CAST(DECRYPTBYKEY(adre_email) AS char(80))";
        private const string _PlatzhalterAdreTelefax = "CAST(DECRYPTBYKEY(adre_telefax) AS char(16))";
        private const string _PlatzhalterAdreMobilTel = "CAST(DECRYPTBYKEY(adre_Mobiltel) AS varchar(16))";
        private const string _PlatzhalterAdreFirma = "CAST(DECRYPTBYKEY(adre_firma) AS varchar(60))";
        private const string _PlatzhalterAdrePofa = "CAST(DECRYPTBYKEY(adre_pofa) AS char(20))";
        private const string _PlatzhalterAdrePlzPofa = "CAST(DECRYPTBYKEY(adre_plzpofa) AS char(8))";
        private const string _PLatzhalterAdrePofaOrt = "CAST(DECRYPTBYKEY(adre_pofa_ort) AS char(30))";
        private const string _PlatzhalterKdapName = "CAST(DECRYPTBYKEY(kdap_name) AS nvarchar(120))";
        private const string _PlatzhalterKdapPosition = "CAST(DECRYPTBYKEY(kdap_position) AS nvarchar(50))";

        /// <summary>
        /// Fills the table format item in dbo.{17}, so the left join reads dbo.adrek. The join
        /// conditions still use the adre_ column prefixes.
        /// </summary>
        private const string _PlatzhalterTabelleAdre = "adrek";

        #endregion

        #region Konstruktoren

        public RvwKassenbonPositionEncMapper()
        {
        }

        protected RvwKassenbonPositionEncMapper(IDbZugriff dbZugriff) : base(dbZugriff)
        {
        }

        #endregion

        #region Initialisierung

        /// <summary>
        /// Initialisiert den Mapper
        /// </summary>
        public override void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            // The factory is assigned before base.InitialisiereMapper runs, so it is already in
            // place during base initialization. Each call builds a new list-processing object that
            // holds the key open and close statements from EncryptionMapperHelper.
            _ErzeugeListenVerarbeitung = () =>
            {
                var result = new DatenEncMapperListenVerarbeitung<RvwKassenbonPosition>
                {
                    Abfrage = Abfragen,
                    HoleAlleFuerFilter = _HoleAlleFuerFilter,
                    SqlKeyOpen = EncryptionMapperHelper.SqlKeyOpen,
                    SqlKeyClose = EncryptionMapperHelper.SqlKeyClose
                };

                return result;
            };

            base.InitialisiereMapper(dbZugriff);
        }

        /// <summary>
        /// Definiert die generierten SQL-Statements
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            base._DefiniereGenerierteSqlStatements();

            // The select set by the base call is overwritten here with the decrypting version.
            // Arguments go in the order of the template's format items {0} to {17}.
            _SqlSelectAlle = _DefiniereSqlSelectAlleStatement(_PlatzhalterKundKurz, _PlatzhalterAdreName1,
                _PlatzhalterAdreName2, _PlatzhalterAdrePlz, _PlatzhalterAdreOrt, _PlatzhalterAdreStrasse,
                _PlatzhalterAdreHausnummer, _PlatzhalterAdreTelefon, _PlatzhalterAdreEmail, _PlatzhalterAdreTelefax,
                _PlatzhalterAdreMobilTel, _PlatzhalterAdreFirma, _PlatzhalterAdrePofa, _PlatzhalterAdrePlzPofa,
                _PLatzhalterAdrePofaOrt, _PlatzhalterKdapName, _PlatzhalterKdapPosition, _PlatzhalterTabelleAdre);
        }

        #endregion

        /// <summary>
        /// Übergebenes Statement überprüfen und ggf. verändern. Hier werden ggf. Schlüssel geöffnet, die im Statement verwendet werden.
        /// </summary>
        protected override string _PasseStatementAn(string statement)
        {
            return EncryptionMapperHelper.PasseStatementAn(base._PasseStatementAn(statement));
        }
    }
}
