
/*
 * Loads report data for customer letters about returns and turns each row into a
 * KundenanschreibenReportdaten. Each row is one rvwp record of the mandant, joined with customer
 * address, contact person, customer, salutation, voucher, text block, mandant settings and
 * letterhead data. The column name constants fill the placeholders of the select and are also used
 * to read the columns back, so both stay in step. _DefiniereZusaetzlicheSqlStatements formats the
 * template set by _DefiniereGenerierteSqlStatements, so it needs that method to have run first.
 */
using System;
using System.Data;

using ElvoNex.Datenzugriff;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    using global::GlobaleDefinitionen.Extensions;

    /// <summary>
    /// Mapper für den Kundenanschreiben Report
    /// </summary>
    public class RetourenKundenanschreibenMapper : DatenMapper<KundenanschreibenReportdaten>, IRetourenKundenanschreibenMapper
    {

        /// <summary>
        /// Column names shared by the select template and ErzeugeDatenObjektAus; renaming one
        /// changes both the selected column and the one read.
        /// </summary>
        private const string _KdapName = "kdap_name";
        private const string _KdapPosition = "kdap_position";
        private const string _AdreName1 = "adre_name1";
        private const string _AdreName2 = "adre_name2";
        private const string _AdrePlz = "adre_plz";
        private const string _AdreOrt = "adre_ort";
        private const string _AdreStrasse = "adre_strasse";
        private const string _AdreHausnummer = "adre_hausnummer";
        private const string _AdreFirma = "adre_firma";
        private const string _AdreFirma2 = "adre_firma2";
        private const string _AdreInfix = "adre_infix";
        private const string _AdreTitel = "adre_titel";
        private const string _AdrePofa = "adre_pofa";
        private const string _AdrePlzPofa = "adre_plzpofa";
        private const string _AdrePofaOrt = "adre_pofa_ort";
        private const string _AnreKurz = "anre_kurz";

        #region Überschriebene Methoden


        /// <summary>
        /// Fills {0} to {15} of the _SqlSelectAlle template in argument order, so {0} becomes
        /// kdap_name, {4} adre_plz and {15} anre_kurz. Inserting a constant into the list shifts
        /// every later placeholder. The template from _DefiniereGenerierteSqlStatements must
        /// already be in place.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectAlle = string.Format(_SqlSelectAlle, _KdapName, _KdapPosition, _AdreName1, _AdreName2, _AdrePlz, _AdreOrt, _AdreStrasse, _AdreHausnummer,
    _AdreFirma,
      _AdreFirma2,
      _AdreInfix,
      _AdreTitel,
      _AdrePofa,
      _AdrePlzPofa,
      _AdrePofaOrt,
      _AnreKurz);
        }

        /// <summary>Definiert die von der Standardimplementierung zur Verfügung gestellten SQL Statements</summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {

            // The short list selects only the mandant column of dbo.rvwk rows for @Mandant.
            _SqlSelectKurzliste = @"SELECT rvwk_mandant FROM dbo.rvwk WHERE rvwk_mandant = @Mandant";

            #region Alle RVWP Sätze des Mandanten

            // All joins are LEFT JOINs, so an rvwp row of the mandant appears once per combination
            // of matches, and missing partners give NULL columns. Address rows are limited to
            // adre_typ 2 and the rvwp address kind, contacts to rows without a kdap_deldat value,
            // and letterhead rows to dean_adre_typ 5. The batb key depends on rvwp_antwortart: 1
            // selects 170, while 0, any other value or NULL select 160.
            _SqlSelectAlle = @"
SELECT 
kund_kund, 
{0}, 
{1}, 
{2}, 
{3}, 
adre_land, 
{4}, 
{5}, 
{6}, 
{7}, 
{8}, 
{9}, 
{10}, 
{11}, 
{12}, 
{13}, 
{14}, 
adre_land, 
{15}, 
guts_Betrag_erstellt, 
guts_nummer, 
guts_erzeugt, 
guts_eingeloest,
mans_brief_firmenlogo,
batb_betreff,
batb_belegangaben, 
batb_fusszeile,
dean_absenderzeile, 
dean_fusszeile,
dean_anschrift,
dean_logo_ausrichtung,
	   rvwp.*
  FROM dbo.rvwp
   LEFT JOIN dbo.adre ka ON ka.adre_mandant = rvwp_mandant AND ka.adre_key_adre = rvwp_key_kund AND ka.adre_ansart = rvwp_adre_ansart AND ka.adre_typ = 2
   LEFT JOIN dbo.kdap ON kdap_mandant = rvwp_mandant AND kdap_key_kund = rvwp_key_kund AND kdap_key_kdap = rvwp_key_kdap AND kdap_deldat IS NULL
   LEFT JOIN dbo.kund ON kund_mandant = rvwp_mandant AND kund_key_kund = rvwp_key_kund 
   LEFT JOIN dbo.anre ON anre_Anre = adre_anre
   LEFT JOIN dbo.guts ON guts.guts_mandant = rvwp_mandant AND guts_key_guts = rvwp_key_guts 
   LEFT JOIN dbo.batb ON batb_mandant  = rvwp_mandant
                     AND batb_key_blga = CASE WHEN rvwp_antwortart = 0 THEN 160 
                                              WHEN rvwp_antwortart = 1 THEN 170 
                                              ELSE 160
										 END
   LEFT JOIN dbo.mans ON mans_mandant = rvwp_mandant 
   LEFT JOIN dbo.dean ON dean_adre_typ = 5 AND dean_key_dean = mans_key_mans
 WHERE rvwp_mandant = @Mandant";

            #endregion
        }

        /// <summary>
        /// Erstellt ein neues Element für die Datenübergabe
        /// </summary>
        /// <param name="datensatz">enthält den aufbereiteten Datensatz aus der Datenbank</param>
        /// <returns><see cref="KundenanschreibenReportdaten"/></returns>
        public override KundenanschreibenReportdaten ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Druckdatum is the local time at which each row is mapped, so rows of one report can
            // differ slightly. Gutscheindatum is first read as a nullable date. A NULL, for
            // instance when no guts row was joined, yields an empty string; otherwise the date is
            // read again and formatted with DatumAlsString. Address and contact fields are read
            // through the same constants that filled the select.
            var enitity = new KundenanschreibenReportdaten
                              {
                                  LogoAusrichtung = _ErmittleWert<short>(datensatz, "dean_logo_ausrichtung"),
                                  LogoDateiname = _ErmittleWert<string>(datensatz, "mans_brief_firmenlogo"),
                                  Druckdatum = DateTime.Now,
                                  Absenderzeile = _ErmittleWert<string>(datensatz, "dean_absenderzeile"),
                                  MandantenAnschrift = _ErmittleWert<string>(datensatz, "dean_anschrift"),
                                  Betreff = _ErmittleWert<string>(datensatz, "batb_betreff"),
                                  Belegangaben = _ErmittleWert<string>(datensatz, "batb_belegangaben"),
                                  AdressFusszeile = _ErmittleWert<string>(datensatz, "dean_fusszeile"),
                                  BelegFusszeile = _ErmittleWert<string>(datensatz, "batb_fusszeile"),
                                  kund_kund = _ErmittleWert<decimal>(datensatz, "kund_kund"),
                                  Gutscheinnr = _ErmittleWert<string>(datensatz, "guts_nummer"),
                                  Gutscheinwert = _ErmittleWert<decimal?>(datensatz, "guts_Betrag_erstellt"),
                                  Gutscheindatum = _ErmittleWert<DateTime?>(datensatz, "guts_erzeugt") == null
                                  ? string.Empty
                                  : _ErmittleWert<DateTime>(datensatz, "guts_erzeugt").DatumAlsString(),
                                  adre_name1 = _ErmittleWert<string>(datensatz, _AdreName1),
                                  adre_name2 = _ErmittleWert<string>(datensatz, _AdreName2),
                                  adre_firma = _ErmittleWert<string>(datensatz, _AdreFirma),
                                  adre_firma2 = _ErmittleWert<string>(datensatz, _AdreFirma2),
                                  anre_kurz = _ErmittleWert<string>(datensatz, _AnreKurz),
                                  kdap_name = _ErmittleWert<string>(datensatz, _KdapName),
                                  kdap_position = _ErmittleWert<string>(datensatz, _KdapPosition),
                                  adre_strasse = _ErmittleWert<string>(datensatz, _AdreStrasse),
                                  adre_Hausnummer = _ErmittleWert<string>(datensatz, _AdreHausnummer),
                                  adre_land = _ErmittleWert<string>(datensatz, "adre_land"),
                                  adre_plz = _ErmittleWert<string>(datensatz, _AdrePlz),
                                  adre_ort = _ErmittleWert<string>(datensatz, _AdreOrt),
                                  adre_pofa = _ErmittleWert<string>(datensatz, _AdrePofa),
                                  adre_pofa_ort = _ErmittleWert<string>(datensatz, _AdrePofaOrt),
                                  adre_plzpofa = _ErmittleWert<string>(datensatz, _AdrePlzPofa),
                                  adre_infix = _ErmittleWert<string>(datensatz, _AdreInfix),
                                  adre_titel = _ErmittleWert<string>(datensatz, _AdreTitel),
                                  rvwp_bonnr = _ErmittleWert<string>(datensatz, "rvwp_bonnr"),
                                  rvwp_antwortart = _ErmittleWert<byte?>(datensatz, "rvwp_antwortart"),
                                  rvwp_gutscheinwert = _ErmittleWert<decimal?>(datensatz, "rvwp_gutscheinwert"),
                                  rvwp_kopfzeile = _ErmittleWert<string>(datensatz, "rvwp_kopfzeile"),
                                  rvwp_retourennummer = _ErmittleWert<string>(datensatz, "rvwp_retourennummer"),
                                  rvwp_retourennummer_kasse = _ErmittleWert<string>(datensatz, "rvwp_retourennummer_kasse"),
                              };

            return enitity;
        }

        #endregion
    }
}
