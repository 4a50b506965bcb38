/*
 * Stores and reads records of the dbo.impr table, which hold messages tied to an IMPEXP record.
 * SpeicherMeldung is the entry point for new messages: it asks for the next impr_fehler_nr with a
 * MAX+1 query, passing the other key columns as filter criteria, then builds a complete Impr and
 * hands it to the base class's Speichere. The SQL strings set in the two Definiere overrides share
 * one six-column key (fehler_nr, ImpExp_Nr, typ, kasse, mandant, key_fili), and the two
 * parameter-list methods supply exactly the parameter names those strings use.
 * ErzeugeDatenObjektAus turns a result row back into an Impr marked as existing.
 */
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ElvoNex.Datenzugriff {

    /// <summary>
    /// Für die Verarbeitung von <see cref="Impr"/>en.
    /// </summary>
    public class ImprMapper : DatenMapper<Impr>, IImprMapper {

        /// <summary>
        /// SQL that yields the next free message number; it is used only by SpeicherMeldung,
        /// together with the filter criteria built there.
        /// </summary>
        protected string _SqlSelectNeueFehlerNummer;

        /// <summary>
        /// Sets the statements that are not part of the generated set: the short list and the
        /// next-number query.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements() {

            // The short list returns only the client column, so it yields one row per impr row of
            // the client and no other data.
            _SqlSelectKurzliste = "SELECT impr_mandant FROM dbo.impr " +
                                  "WHERE impr_mandant = @Mandant";

            // ISNULL turns the MAX of no rows into 0, so the first message gets number 1; if the
            // current maximum is 41, the query returns 42. The alias keeps the column name
            // impr_fehler_nr.
            _SqlSelectNeueFehlerNummer = @"
SELECT ISNULL(MAX(impr_fehler_nr), 0) + 1 AS impr_fehler_nr
  FROM dbo.impr
";

        }

        /// <summary>
        /// Legt einen Datensatz in impr an.
        /// </summary>
        /// <param name="serverParameter">Parameter wie z.B. Mandant.</param>
        /// <param name="keyFili">Fremdschlüssel dbo.fili.</param>
        /// <param name="kasse">Kasse (meistens 0).</param>
        /// <param name="type">Typ (meistens 1).</param>
        /// <param name="status">Status (z.B. 'T' für Test).</param>
        /// <param name="keyTable">Nummer des fehlerhaften IMPEXP-Datensatzes (impexp_nr).</param>
        /// <param name="tabelle">Tabelle (z.B. 'ware').</param>
        /// <param name="text">Text der Meldung.</param>
        /// <param name="impexpNr">Nummer des IMPEXP-Satzes.</param>
        /// <param name="datum">Datum der Meldung.</param>
        /// <param name="bearbeitet">Status bearbeitet oder nicht.</param>
        /// <param name="xml">XmlZElement XmlZ.</param>
        public void SpeicherMeldung(ServerParameter serverParameter, int keyFili, byte kasse, byte type, string status, string keyTable, string tabelle, string text, 
                                    int impexpNr, DateTime datum, byte bearbeitet, string xml) {
            // Checked first because Mandant is read from it for both the filter and the new
            // element.
            if (serverParameter == null) {
                throw new ArgumentNullException(nameof(serverParameter));
            }

            // These five criteria are the key columns of _SqlSelectEinen other than
            // impr_fehler_nr; they go to _HoleAlleFuerFilter along with the next-number query.
            List<Filterkriterium> filterkriterien = Filterkriterium.FilterkriterienFuer(Filtertyp.Equal, Operator.Gleich, "impr_impexp_nr", impexpNr);
            filterkriterien.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Equal, Operator.Gleich, "impr_typ", type));
            filterkriterien.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Equal, Operator.Gleich, "impr_kasse", kasse));
            filterkriterien.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Equal, Operator.Gleich, "impr_key_fili", keyFili));
            filterkriterien.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Equal, Operator.Gleich, "impr_mandant", serverParameter.Mandant));
            var impreList = _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectNeueFehlerNummer);

            // An aggregate without GROUP BY returns one row even when nothing matches, so the list
            // normally holds one element; First() throws InvalidOperationException if it comes
            // back empty.
            int fehlerNummer = impreList.First().impr_fehler_nr;

            // Fills all thirteen columns of _SqlInsert; the client comes from serverParameter, not
            // from an argument.
            Impr element = new Impr {
                impr_fehler_nr = fehlerNummer,
                impr_impexp_nr = impexpNr,
                impr_typ = type,
                impr_kasse = kasse,
                impr_mandant = serverParameter.Mandant,
                impr_key_fili = keyFili,
                impr_status = status,
                impr_tabelle = tabelle,
                impr_memo = text,
                impr_datum = datum,
                impr_key_table = keyTable,
                impr_bearbeitet = bearbeitet,
                impr_xml = xml
            };
            // The number is read before this call, so the new row uses the value the query
            // returned at that moment.
            Speichere(serverParameter, element);
        }

        /// <summary>
        /// Sets the generated statements; select-one, delete and update all address a row by the
        /// same six key columns.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {

            // Loads every message of the client given in @Mandant.
            _SqlSelectAlle = "SELECT * FROM dbo.impr " +
                             "WHERE impr_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * FROM impr " +
                              "WHERE impr_fehler_nr = @ImprFehlerNr " +
                              "  AND impr_ImpExp_Nr = @ImprImpExpNr " +
                              "  AND impr_typ = @ImprTyp " +
                              "  AND impr_kasse = @ImprKasse " +
                              "  AND impr_mandant = @ImprMandant " +
                              "  AND impr_key_fili = @ImprKeyFili";

            _SqlDelete = "DELETE FROM impr " +
                         "WHERE impr_fehler_nr = @ImprFehlerNr " +
                         "  AND impr_ImpExp_Nr = @ImprImpExpNr " +
                         "  AND impr_typ = @ImprTyp " +
                         "  AND impr_kasse = @ImprKasse " +
                         "  AND impr_mandant = @ImprMandant " +
                         "  AND impr_key_fili = @ImprKeyFili";

            // Only the seven non-key columns are written; the six key columns appear only in the
            // WHERE clause, so an update cannot change a row's key.
            _SqlUpdate = " UPDATE impr " +
                         "   SET impr_status = @ImprStatus, " +
                         "       impr_tabelle = @ImprTabelle, " +
                         "       impr_memo = @ImprMemo, " +
                         "       impr_datum = @ImprDatum, " +
                         "       impr_key_table = @ImprKeyTable, " +
                         "       impr_Bearbeitet = @ImprBearbeitet, " +
                         "       impr_XML = @ImprXML " +
                         "WHERE impr_fehler_nr = @ImprFehlerNr " +
                         "  AND impr_ImpExp_Nr = @ImprImpExpNr " +
                         "  AND impr_typ = @ImprTyp " +
                         "  AND impr_kasse = @ImprKasse " +
                         "  AND impr_mandant = @ImprMandant " +
                         "  AND impr_key_fili = @ImprKeyFili";

            // Column order and parameter names match the thirteen parameters built in
            // _ErstelleParameterListeFuerSpeicherung.
            _SqlInsert = "INSERT impr (impr_fehler_nr, impr_ImpExp_Nr, impr_typ, impr_kasse, " +
                         "  impr_mandant, impr_key_fili, impr_status, impr_tabelle, " +
                         "  impr_memo, impr_datum, impr_key_table, impr_Bearbeitet, " +
                         "  impr_XML) " +
                         "VALUES (@ImprFehlerNr, @ImprImpExpNr, @ImprTyp, @ImprKasse, " +
                         "  @ImprMandant, @ImprKeyFili, @ImprStatus, @ImprTabelle, " +
                         "  @ImprMemo, @ImprDatum, @ImprKeyTable, @ImprBearbeitet, " +
                         "  @ImprXML)";

            // Deletes every impr row of the client, with no further key condition.
            _SqlDeleteFuerFilter = "DELETE FROM impr WHERE impr_mandant = @Mandant";

        }

        /// <summary>
        /// Type and client must be greater than zero, otherwise the element is rejected.
        /// impr_fehler_nr, impr_impexp_nr, impr_kasse (usually 0) and impr_key_fili are not checked
        /// here.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Impr element) {

            // Both fields are bytes, so the test only catches 0; for example, a message of type 0
            // or for client 0 is rejected. The exception carries no message text.
            if (element.impr_typ <= 0
             || element.impr_mandant <= 0) {
                throw new ArgumentException();
            }

        }

        /// <summary>
        /// Reads each column by the name used in the SQL strings, including the mixed-case names
        /// such as impr_ImpExp_Nr and impr_XML.
        /// </summary>
        public override Impr ErzeugeDatenObjektAus(IDataRecord datensatz) {

            Impr element = new Impr();
            // Attribut-Properties
            element.impr_fehler_nr = _ErmittleWert<int>(datensatz, "impr_fehler_nr");
            element.impr_impexp_nr = _ErmittleWert<int>(datensatz, "impr_ImpExp_Nr");
            element.impr_typ = _ErmittleWert<byte>(datensatz, "impr_typ");
            element.impr_kasse = _ErmittleWert<byte>(datensatz, "impr_kasse");
            element.impr_mandant = _ErmittleWert<byte>(datensatz, "impr_mandant");
            element.impr_key_fili = _ErmittleWert<int>(datensatz, "impr_key_fili");
            element.impr_status = _ErmittleWert<string>(datensatz, "impr_status");
            element.impr_tabelle = _ErmittleWert<string>(datensatz, "impr_tabelle");
            element.impr_memo = _ErmittleWert<string>(datensatz, "impr_memo");
            element.impr_datum = _ErmittleWert<DateTime>(datensatz, "impr_datum");
            element.impr_key_table = _ErmittleWert<string>(datensatz, "impr_key_table");
            // Read as byte? unlike the other byte columns, matching the nullable field it fills.
            element.impr_bearbeitet = _ErmittleWert<byte?>(datensatz, "impr_Bearbeitet");
            element.impr_xml = _ErmittleWert<string>(datensatz, "impr_XML");

            // Marks the object as loaded from the database rather than new.
            element.Status = ElementStatus.Bestehend;
            return element;

        }

        /// <summary>
        /// One list serves both insert and update, because each of those statements uses all
        /// thirteen parameter names.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Impr element) {

            IDataParameter[] dataParameters = {
                Abfragen.ErzeugeParameter("@ImprFehlerNr", element.impr_fehler_nr),
                Abfragen.ErzeugeParameter("@ImprImpExpNr", element.impr_impexp_nr),
                Abfragen.ErzeugeParameter("@ImprTyp", element.impr_typ),
                Abfragen.ErzeugeParameter("@ImprKasse", element.impr_kasse),
                Abfragen.ErzeugeParameter("@ImprMandant", element.impr_mandant),
                Abfragen.ErzeugeParameter("@ImprKeyFili", element.impr_key_fili),
                Abfragen.ErzeugeParameter("@ImprStatus", element.impr_status),
                Abfragen.ErzeugeParameter("@ImprTabelle", element.impr_tabelle),
                Abfragen.ErzeugeParameter("@ImprMemo", element.impr_memo),
                Abfragen.ErzeugeParameter("@ImprDatum", element.impr_datum),
                Abfragen.ErzeugeParameter("@ImprKeyTable", element.impr_key_table),
                Abfragen.ErzeugeParameter("@ImprBearbeitet", element.impr_bearbeitet),
                Abfragen.ErzeugeParameter("@ImprXML", element.impr_xml)
            };
            return dataParameters;
        }

        /// <summary>
        /// Only the six key parameters, which is all _SqlDelete needs.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Impr element) {

            IDataParameter[] dataParameters = {
                Abfragen.ErzeugeParameter("@ImprFehlerNr", element.impr_fehler_nr),
                Abfragen.ErzeugeParameter("@ImprImpExpNr", element.impr_impexp_nr),
                Abfragen.ErzeugeParameter("@ImprTyp", element.impr_typ),
                Abfragen.ErzeugeParameter("@ImprKasse", element.impr_kasse),
                Abfragen.ErzeugeParameter("@ImprMandant", element.impr_mandant),
                Abfragen.ErzeugeParameter("@ImprKeyFili", element.impr_key_fili)
            };
            return dataParameters;
        }

        /// <summary>
        /// Replaces the current error messages with the result of validating this element.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Impr element) {
            AktuelleFehlermeldungen = new ImprPruefung().Pruefe(element);
        }

    }
}
