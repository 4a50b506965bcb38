/*
 * Reads cash-receipt positions for one mandant together with article, purchase price, supplier,
 * branch, customer address and contact-person data, and turns each result row into a
 * RvwKassenbonPosition. The select text comes from a single template method. Its format items take
 * either plain column names, as here, or decrypting expressions and another address table, as in
 * the encrypted subclass. After a row is mapped, the update hook computes the supplier discount
 * from the purchase price fields on the element.
 */
using System;
using System.Data;
using GlobaleDefinitionen.Artikelverwaltung;
using ElvoNex.Tools;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
   public class RvwKassenbonPositionMapper : DatenMapper<RvwKassenbonPosition>, IRvwKassenbonPositionMapper
    {
        #region Platzhalter SQL-Definitionen

        /// <summary>
        /// Plain column names, plus the table name adre at the end, used as template arguments. The
        /// encrypted subclass passes its own values for the same slots.
        /// </summary>
        private const string _PlatzhalterKundKurz = "kund_kurz";
        private const string _PlatzhalterAdreName1 = "adre_name1";
        private const string _PlatzhalterAdreName2 = "adre_name2";
        private const string _PlatzhalterAdrePlz = "adre_plz";
        private const string _PlatzhalterAdreOrt = "adre_ort";
        private const string _PlatzhalterAdreStrasse = "adre_strasse";
        private const string _PlatzhalterAdreHausnummer = "adre_Hausnummer";
        private const string _PlatzhalterAdreTelefon = "adre_telefon";
        private const string _PlatzhalterAdreEmail = "adre_email";
        private const string _PlatzhalterAdreTelefax = "adre_telefax";
        private const string _PlatzhalterAdreMobilTel = "adre_Mobiltel";
        private const string _PlatzhalterAdreFirma = "adre_firma";
        private const string _PlatzhalterAdrePofa = "adre_pofa";
        private const string _PlatzhalterAdrePlzPofa = "adre_plzpofa";
        private const string _PLatzhalterAdrePofaOrt = "adre_pofa_ort";
        private const string _PlatzhalterKdapName = "kdap_name";
        private const string _PlatzhalterKdapPosition = "kdap_position";
        private const string _PlatzhalterTabelleAdre = "adre";

        #endregion

        #region Konstruktoren

        public RvwKassenbonPositionMapper()
        {
        }

        protected RvwKassenbonPositionMapper(IDbZugriff dbZugriff) : base(dbZugriff)
        {
        }

        #endregion

        #region Mapper Initialisierung

        /// <summary>
        /// Definiert die generierten SQL-Statements
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The eighteen arguments fill format items {0} to {17} by position.
            // <<PlatzhalterWhere>> is not a format item, so string.Format leaves it unchanged in
            // the returned text, and @Mandant stays a parameter the caller must supply. A literal
            // brace added to the template must be doubled, or string.Format throws
            // FormatException.
            _SqlSelectAlle = _DefiniereSqlSelectAlleStatement(_PlatzhalterKundKurz, _PlatzhalterAdreName1,
                _PlatzhalterAdreName2, _PlatzhalterAdrePlz, _PlatzhalterAdreOrt, _PlatzhalterAdreStrasse,
                _PlatzhalterAdreHausnummer, _PlatzhalterAdreTelefon, _PlatzhalterAdreEmail, _PlatzhalterAdreTelefax,
                _PlatzhalterAdreMobilTel, _PlatzhalterAdreFirma, _PlatzhalterAdrePofa, _PlatzhalterAdrePlzPofa,
                _PLatzhalterAdrePofaOrt, _PlatzhalterKdapName, _PlatzhalterKdapPosition, _PlatzhalterTabelleAdre);
        }

        /// <summary>
        /// Definiert den generierten Select SQL-Command
        /// </summary>
        /// <param name="kundKurz">Wert für kund_kurz</param>
        /// <param name="adreName1">Wert für adre_name1</param>
        /// <param name="adreName2">Wert für adre_name2</param>
        /// <param name="adrePlz">Wert für adre_plz</param>
        /// <param name="adreOrt">Wert für adre_ort</param>
        /// <param name="adreStrasse">Wert für adre_strasse</param>
        /// <param name="adreHausnummer">Wert für adre_Hausnummer</param>
        /// <param name="adreTelefon">Wert für adre_telefon</param>
        /// <param name="adreEmail">Wert für adre_email</param>
        /// <param name="adreTelefax">Wert für adre_telefax</param>
        /// <param name="adreMobilTel">Wert für adre_Mobiltel</param>
        /// <param name="adreFirma">Wert für adre_firma</param>
        /// <param name="adrePofa">Wert für adre_pofa</param>
        /// <param name="adrePlzPofa">Wert für adre_plzpofa</param>
        /// <param name="adrePofaOrt">Wert für adre_pofa_ort</param>
        /// <param name="kdapName">Wert für kdap_name</param>
        /// <param name="kdapPosition">Wert für kdap_position</param>
        /// <param name="tabelleAdre">Wert Tabelle adre</param>
        protected string _DefiniereSqlSelectAlleStatement(string kundKurz, string adreName1, string adreName2,
            string adrePlz, string adreOrt, string adreStrasse, string adreHausnummer, string adreTelefon,
            string adreEmail, string adreTelefax, string adreMobilTel, string adreFirma, string adrePofa,
            string adrePlzPofa, string adrePofaOrt, string kdapName, string kdapPosition, string tabelleAdre)
        {
            // The inner join to arek picks one purchase-price row per position. It first takes the
            // latest arek_ab on or before the purchase date, falling back to the earliest arek_ab
            // when none precedes it. Within that date it takes the smallest arek_pos_ref not below
            // kabp_pos_ref. Example: rows are valid from day 10 and day 20 with pos_ref 1, 4 and
            // 7. A purchase on day 15 at pos_ref 3 takes day 10, pos_ref 4. A purchase on day 5
            // also falls back to day 10. With no pos_ref at or above kabp_pos_ref, MIN is NULL and
            // the position drops out.
            return string.Format(@"
SELECT kabk_datum AS Kaufdatum,
	   agru_key_agru AS KeyAgru, 
       agru_anr AS ArtikelNr, 
       agru_libez AS Modell, 
       aaus_key_aaus AS KeyAaus,  
       aaus_war_eing_dat AS WeDatum, 
       ISNULL(aaus_lianr, '') AS HestellerartikelNr, 
       aaus_bild_name AS BildName,
       kabp_pos_ref AS PosRef, 
       kabp_groesse AS Groesse, 
       kabp_vkist_hauswaer AS VkIstHauswaer, 
       kabp_menge AS Menge,
       grps_groesse AS GrpsGroesse, 
       ISNULL(arek_brutto, 0) AS EkBrutto, 
       ISNULL(arek_netto, 0) AS EkNetto, 
       arek_kosten AS EkKosten,
       lief_key_lief AS KeyLief, 
       CONVERT(int, lief_lief) AS LieferantenNr, 
       lief_kurz AS Lieferant, 
       lief_retouren_konditionen AS LiefRetourenKonditionen, 
       lief_mit_vertrauenslimit AS LiefMitVertrauenslimit,
       fili_key_fili AS KeyFili, 
       CONVERT(int, fili_fili) AS FilialNr, 
       fili_kurz AS Filiale,
       kund_key_kund AS KeyKund, 
       CONVERT(int, kund_kund) AS KundenNr, 
       {0} AS Kunde,
       {1} AS Name1, 
       {2} AS Name2, 
       adre_land AS Land, 
       {3} AS Plz, 
       {4} AS Ort, 
       {5} AS Strasse, 
       {6} AS HausNr, 
       {7} AS Telefon, 
       {8} AS Email, 
       {9} AS Telefax, 
       {10} AS MobilTelefon, 
       {11} AS Fima, 
       {12} AS PoFa, 
       {13} AS PlzPofa, 
       {14} AS PofaOrt, 
       ISNULL(kabk_ansart, 1) AS Anschriftsart,
       CASE WHEN adre_strasse = '' AND adre_ort = '' AND adre_plz = '' THEN 1 ELSE 0 END AS IstPostfachAdresse,
       {15} AS KdapName, 
       {16} AS KdapPosition, 
       ISNULL(weit_weite, '') AS Weite , 
       ISNULL(weit_bez, '') AS WeitBez
  FROM dbo.kabp
  JOIN dbo.kabk ON kabk_mandant = kabp_mandant 
	  		    AND kabk_key_fili = kabp_key_fili 
			    AND kabk_kasse = kabp_kasse 
			    AND kabk_key_kast = kabp_key_kast
			    AND kabk_bonnr = kabp_bonnr
  JOIN dbo.arek
     ON arek_mandant  = kabp_mandant
    AND arek_key_agru = kabp_key_agru
    AND arek_key_aaus = kabp_key_aaus
	AND arek_ab = ISNULL((SELECT MAX(arek_ab) 
						    FROM dbo.arek 
						    WHERE arek_mandant  = kabp_mandant
					  	     AND arek_key_agru = kabp_key_agru
						     AND arek_key_aaus = kabp_key_aaus
						     AND arek_ab <= CONVERT(DATE, kabk_datum)),
                          (SELECT MIN(arek_ab) 
							 FROM dbo.arek 
							 WHERE arek_mandant  = kabp_mandant
						 	  AND arek_key_agru = kabp_key_agru
							  AND arek_key_aaus = kabp_key_aaus))    
    AND	arek_pos_ref = (SELECT MIN(arek_pos_ref) 
                          FROM dbo.arek
                          WHERE arek_mandant  = kabp_mandant
                            AND arek_key_agru = kabp_key_agru
                            AND arek_key_aaus = kabp_key_aaus
                            AND arek_pos_ref >= kabp_pos_ref
                            AND arek_ab = ISNULL((SELECT MAX(arek_ab) 
							                            FROM dbo.arek 
							                            WHERE arek_mandant  = kabp_mandant
						  	                              AND arek_key_agru = kabp_key_agru
							                              AND arek_key_aaus = kabp_key_aaus
							                              AND arek_ab <= CONVERT(DATE, kabk_datum)),
						                        (SELECT MIN(arek_ab) 
							                           FROM dbo.arek 
							                           WHERE arek_mandant  = kabp_mandant
						 	                         AND arek_key_agru = kabp_key_agru
							                         AND arek_key_aaus = kabp_key_aaus)))	
    LEFT JOIN dbo.agru ON agru_mandant = kabp_mandant 
	                 AND agru_key_agru = kabp_key_agru
    LEFT JOIN dbo.aaus ON aaus_mandant = kabp_mandant
                      AND aaus_key_agru = agru_key_agru 
                      AND aaus_key_aaus = kabp_key_aaus
    LEFT JOIN dbo.grps ON grps_mandant = kabp_mandant
                      AND grps_gg = agru_gg 
                      AND grps_pos_ref = kabp_pos_ref
    LEFT JOIN dbo.weit ON weit_mandant = kabp_mandant
                      AND weit_weite = aaus_weite
                      AND grps_pos_ref = kabp_pos_ref
    LEFT JOIN dbo.lief ON lief_mandant = kabp_mandant 
                     AND lief_key_lief = agru_key_lief
    LEFT JOIN dbo.fili ON fili_mandant = kabp_mandant 
                     AND fili_key_fili = kabp_key_fili
    LEFT JOIN dbo.kund ON kund_mandant = kabp_mandant 
                      AND kund_key_kund = kabk_key_kund
    LEFT JOIN dbo.{17} ON adre_mandant = kabp_mandant 
                      AND adre_key_adre = kabk_key_kund 
                      AND adre_ansart = ISNULL(kabk_ansart, 1)
                      AND adre_typ = 2
                      AND kabk_key_kund > 0
    LEFT JOIN dbo.kdap ON kdap_mandant = kabp_mandant 
                      AND kdap_key_kund = kabk_key_kund 
                      AND kdap_deldat IS NULL
  WHERE kabp_mandant = @Mandant
  <<PlatzhalterWhere>>
  ORDER BY kabp_key_fili, kabk_key_kast, kabp_kasse, kabp_bonnr, kabp_bonpos",
                kundKurz, adreName1, adreName2, adrePlz, adreOrt, adreStrasse, adreHausnummer, adreTelefon, adreEmail,
                adreTelefax, adreMobilTel, adreFirma, adrePofa, adrePlzPofa, adrePofaOrt, kdapName, kdapPosition,
                tabelleAdre);
        }

        #endregion

        #region öffentliche methoden

        /// <summary>
        /// Erzeugt aus dem übergebenen Datensatz ein einzelnes Element
        /// </summary>
        /// <param name="datensatz">Datensatz aus der Datenquelle</param>
        public override RvwKassenbonPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Rows arrive in the order branch, till key, till, receipt number and position from
            // the select's ORDER BY. Each call builds a fresh object from one row and keeps no
            // state between rows.
            var result = new RvwKassenbonPosition();

            // Column names must match the aliases in the select text; RabattProz and
            // LieferantenRabatt are not in that text, and the select spells the company alias Fima,
            // the house number HausNr, the post-office box PoFa/PlzPofa/PofaOrt and the mobile
            // alias MobilTelefon.
            result.Kaufdatum = _ErmittleWert<DateTime>(datensatz, "Kaufdatum");
            result.KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru");
            result.KeyAaus = _ErmittleWert<byte>(datensatz, "KeyAaus");
            result.ArtikelNr = _ErmittleWert<string>(datensatz, "ArtikelNr");
            result.HestellerartikelNr = _ErmittleWert<string>(datensatz, "HestellerartikelNr");
            result.BildName = _ErmittleWert<string>(datensatz, "BildName");
            result.PosRef = _ErmittleWert<byte>(datensatz, "PosRef");
            result.Groesse = _ErmittleWert<string>(datensatz, "Groesse");
            result.GrpsGroesse = _ErmittleWert<string>(datensatz, "GrpsGroesse");
            result.Modell = _ErmittleWert<string>(datensatz, "Modell");
            result.Weite = _ErmittleWert<string>(datensatz, "Weite");
            result.WeitBez = _ErmittleWert<string>(datensatz, "WeitBez");
            // WeDatum comes from the left-joined aaus table and is read as a nullable date,
            // because a position without a matching aaus row gets NULL there.
            result.WeDatum = _ErmittleWert<DateTime?>(datensatz, "WeDatum");
            // ISNULL in the select turns a missing gross or net price into 0, so these arrive as
            // numbers rather than NULL. EkKosten has no such default in the select.
            result.EkBrutto = _ErmittleWert<decimal>(datensatz, "EkBrutto");
            result.EkNetto = _ErmittleWert<decimal>(datensatz, "EkNetto");
            result.EkKosten = _ErmittleWert<decimal>(datensatz, "EkKosten");
            result.RabattProz = _ErmittleWert<decimal>(datensatz, "RabattProz");
            result.VkIstHauswaer = _ErmittleWert<decimal>(datensatz, "VkIstHauswaer");
            result.Menge = _ErmittleWert<int>(datensatz, "Menge");
            result.LieferantenRabatt = _ErmittleWert<decimal>(datensatz, "LieferantenRabatt");
            result.KeyLief = _ErmittleWert<int>(datensatz, "KeyLief");
            // LieferantenNr, FilialNr and KundenNr are converted to int in the select, which is
            // why they are read as int here.
            result.LieferantenNr = _ErmittleWert<int>(datensatz, "LieferantenNr");
            result.Lieferant = _ErmittleWert<string>(datensatz, "Lieferant");
            result.LiefRetourenKonditionen = _ErmittleWert<string>(datensatz, "LiefRetourenKonditionen");
            result.LiefMitVertrauenslimit = _ErmittleWert<bool>(datensatz, "LiefMitVertrauenslimit");
            result.KeyFili = _ErmittleWert<int>(datensatz, "KeyFili");
            result.FilialNr = _ErmittleWert<int>(datensatz, "FilialNr");
            result.Filiale = _ErmittleWert<string>(datensatz, "Filiale");
            // Customer and address columns come from left joins. The address row is joined only
            // when kabk_key_kund is greater than 0 and adre_typ is 2. Its address kind must match
            // the receipt's, which defaults to 1 when kabk_ansart is NULL; Anschriftsart gets the
            // same default.
            result.KeyKund = _ErmittleWert<int>(datensatz, "KeyKund");
            result.KundenNr = _ErmittleWert<int>(datensatz, "KundenNr");
            result.Kunde = _ErmittleWert<string>(datensatz, "Kunde");
            result.Name1 = _ErmittleWert<string>(datensatz, "Name1");
            result.Name2 = _ErmittleWert<string>(datensatz, "Name2");
            result.Firma = _ErmittleWert<string>(datensatz, "Fima");
            result.Anschriftsart = _ErmittleWert<short>(datensatz, "Anschriftsart");
            // The select sets this flag to 1 only when street, city and postcode are all empty
            // strings. When the address join finds no row these columns are NULL, the comparison
            // is not true, and the flag is 0.
            result.IstPostfachAdresse = _ErmittleWert<bool>(datensatz, "IstPostfachAdresse");
            result.Strasse = _ErmittleWert<string>(datensatz, "Strasse");
            result.Hausnummer = _ErmittleWert<string>(datensatz, "HausNr");
            result.Plz = _ErmittleWert<string>(datensatz, "Plz");
            result.Ort = _ErmittleWert<string>(datensatz, "Ort");
            result.Land = _ErmittleWert<string>(datensatz, "Land");
            result.Postfach = _ErmittleWert<string>(datensatz, "PoFa");
            result.PlzPostfach = _ErmittleWert<string>(datensatz, "PlzPofa");
            result.PostfachOrt = _ErmittleWert<string>(datensatz, "PofaOrt");
            result.Telefon = _ErmittleWert<string>(datensatz, "Telefon");
            result.Telefax = _ErmittleWert<string>(datensatz, "Telefax");
            result.MobilTel = _ErmittleWert<string>(datensatz, "MobilTelefon");
            result.Email = _ErmittleWert<string>(datensatz, "Email");
            // Contact-person columns come from every kdap row of the customer whose kdap_deldat is
            // NULL. If a customer has two such rows, the same receipt position appears twice in
            // the result.
            result.KdapName = _ErmittleWert<string>(datensatz, "KdapName");
            result.KdapPosition = _ErmittleWert<string>(datensatz, "KdapPosition");

            result.Status = ElementStatus.Original;

            return result;
        }

        #endregion

        /// <summary>
        /// Aktualisiert das Datenobjekt. Bei Bedarf auch mit Daten aus dem Datensatz
        /// </summary>
        /// <param name="datensatz">Datensatz aus der Datenquelle</param>
        /// <param name="element">zu aktualisierendes Datenobjekt</param>
        /// <returns>aktualisiertes Datenobjekt</returns>
        protected override RvwKassenbonPosition _AktualisiereDatenobjektAus(IDataRecord datensatz,
            RvwKassenbonPosition element)
        {
            // The data record is not read here. The discount is derived only from EkBrutto,
            // EkNetto and EkKosten already on the element, so it relies on ErzeugeDatenObjektAus
            // having filled them first.
            _BerechneRabatt(element);

            return element;
        }

        private void _BerechneRabatt(RvwKassenbonPosition element)
        {
            // Overwrites whatever LieferantenRabatt the row mapping produced. Math.Round with two
            // digits rounds an exact midpoint to the even neighbour by default, so 0.125 becomes
            // 0.12 and 0.135 becomes 0.14.
            element.LieferantenRabatt = Math.Round(
                RabattErmittler.BerechneRabattFuer(element.EkBrutto, element.EkNetto, element.EkKosten), 2);
        }


        #region nicht zutreffende Abstrakte Methoden

        /// <summary>
        /// The mapper only reads. Key checks and the delete and save parameter lists are not
        /// supported and throw NotSupportedException whenever they are called.
        /// </summary>
        protected override void _PruefeSchluesselFelder(RvwKassenbonPosition element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(RvwKassenbonPosition element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(RvwKassenbonPosition element)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
