/*
 * Maps rows of the dbo.pmak table (PreismodulKopf records) to Pmak objects and back, by filling
 * the SQL statement fields and parameter builders that the DatenMapper base class works with. The
 * read methods all start from one header query template. Each swaps the <<PlatzhalterWhere>>
 * marker for an extra condition or for nothing, may strip the TOP 500 limit, and hands the text to
 * base helpers. Rows are built by ErzeugeDatenObjektAus and completed by
 * _AktualisiereDatenobjektAus with the joined acod_bez value. Deleting only marks a row, and
 * marked rows drop out of every header query built on the template. A second class,
 * PmaAktionMapper, only creates empty PmaAktion objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    using GlobaleDefinitionen = global::GlobaleDefinitionen;
    /// <summary>
    /// Works on the single table dbo.pmak, whose rows are identified by the pair pmak_mandant and
    /// pmak_key_pmak; the single-row select, update, delete and insert statements all use both.
    /// </summary>
    public class PmakMapper : DatenMapper<GlobaleDefinitionen.Pmak>, IPmakMapper
    {
        private string _SqlSelectKopfdaten; // SQL-Statement für alle Datenobjekte ohne Positionen, die eine bestimmte Bedingung erfüllen (WHERE-Bedingung + Raute als Platzhalter)
        /// <summary>
        /// Holds the query for the next pmak_nummer of one pmak_mandant; it is built in
        /// _DefiniereZusaetzlicheSqlStatements and run only by ErmittleNaechsteLaufendeNummer.
        /// </summary>
        private string _SqlSelectNeueLfdNr;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Selects every header of one pmak_mandant, including rows marked as deleted, because
            // it has no pmak_deldat condition.
            _SqlSelectAlle = "SELECT" +
                             " * FROM dbo.pmak WHERE pmak_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM pmak WHERE pmak_mandant = @PmakMandant" +
                              "   AND pmak_key_pmak = @PmakKeyPmak";
            _SqlDelete = "DELETE FROM pmak WHERE pmak_mandant = @PmakMandant" +
                         "   AND pmak_key_pmak = @PmakKeyPmak";
            // Sets every column except the two key columns and pmak_abgeschlossen_am, so an update
            // leaves the stored pmak_abgeschlossen_am as the insert wrote it.
            _SqlUpdate = " UPDATE pmak" +
                         "    SET pmak_status = @PmakStatus," +
                         "        pmak_nummer = @PmakNummer," +
                         "        pmak_bez = @PmakBez," +
                         "        pmak_von = @PmakVon," +
                         "        pmak_bis = @PmakBis," +
                         "        pmak_filialen = @PmakFilialen," +
                         "        pmak_aktionscode = @PmakAktionscode," +
                         "        pmak_memo = @PmakMemo," +
                         "        pmak_filter = @PmakFilter," +
                         "        pmak_vk_aenderung = @PmakVkAenderung," +
                         "        pmak_deaktivierte_laden = @PmakDeaktivierteLaden," +
                         "        pmak_ohne_bestand_laden = @PmakOhneBestandLaden," +
                         "        pmak_anlagedatum = @PmakAnlagedatum," +
                         "        pmak_editor = @PmakEditor," +
                         "        pmak_editdat = @PmakEditdat," +
                         "        pmak_deldat = @PmakDeldat," +
                         "        pmak_deleditor = @PmakDeleditor," +
                         "        pmak_filipreise_anlegen = @PmakFilipreiseAnlegen," +
                         "        pmak_alle_umsaetze_anzeigen = @PmakAlleUmsaetzeAnzeigen," +
                         "        pmak_artikelanzeige_gruppierung = @PmakArtikelanzeigeGruppierung," +
                         "        pmak_taeglich = @PmakTaeglich," +
                         "        pmak_aq_zeitraum_von = @PmakAqZeitraumVon," +
                         "        pmak_aq_zeitraum_bis = @PmakAqZeitraumBis," +
                         "        pmak_aq_von = @PmakAqVon," +
                         "        pmak_aq_bis = @PmakAqBis," +
                         "        pmak_profitability_von = @PmakProfitabilityVon," +
                         "        pmak_profitability_bis = @PmakProfitabilityBis" +
                         " WHERE pmak_mandant = @PmakMandant" +
                         "   AND pmak_key_pmak = @PmakKeyPmak";
            // Writes all thirty columns, including pmak_abgeschlossen_am, so the parameter list
            // from _ErstelleParameterListeFuerSpeicherung has to supply each of these thirty
            // names.
            _SqlInsert = "INSERT pmak (pmak_mandant, pmak_key_pmak, pmak_status, pmak_nummer," +
                         "   pmak_bez, pmak_von, pmak_bis, pmak_filialen," +
                         "   pmak_aktionscode, pmak_memo, pmak_filter, pmak_vk_aenderung," +
                         "   pmak_deaktivierte_laden, pmak_ohne_bestand_laden, pmak_anlagedatum, pmak_editor," +
                         "   pmak_editdat, pmak_deldat, pmak_deleditor, pmak_filipreise_anlegen," +
                         "   pmak_alle_umsaetze_anzeigen, pmak_artikelanzeige_gruppierung, pmak_taeglich, pmak_aq_zeitraum_von," +
                         "   pmak_aq_zeitraum_bis, pmak_aq_von, pmak_aq_bis, pmak_profitability_von," +
                         "   pmak_profitability_bis, pmak_abgeschlossen_am)" +
                         " VALUES (@PmakMandant, @PmakKeyPmak, @PmakStatus, @PmakNummer," +
                         "   @PmakBez, @PmakVon, @PmakBis, @PmakFilialen," +
                         "   @PmakAktionscode, @PmakMemo, @PmakFilter, @PmakVkAenderung," +
                         "   @PmakDeaktivierteLaden, @PmakOhneBestandLaden, @PmakAnlagedatum, @PmakEditor," +
                         "   @PmakEditdat, @PmakDeldat, @PmakDeleditor, @PmakFilipreiseAnlegen," +
                         "   @PmakAlleUmsaetzeAnzeigen, @PmakArtikelanzeigeGruppierung, @PmakTaeglich, @PmakAqZeitraumVon," +
                         "   @PmakAqZeitraumBis, @PmakAqVon, @PmakAqBis, @PmakProfitabilityVon," +
                         "   @PmakProfitabilityBis, @PmakAbgeschlossenAm)";
            // Removes every header row of one pmak_mandant at once, with no key condition.
            _SqlDeleteFuerFilter = "DELETE FROM pmak WHERE pmak_mandant = @Mandant";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Returns only the pmak_mandant column, one row per header of that pmak_mandant.
            _SqlSelectKurzliste = "SELECT pmak_mandant FROM dbo.pmak WHERE pmak_mandant = @Mandant";

            // Template for all header reads. The LEFT JOIN adds acod_bez from dbo.acod and treats
            // a null pmak_aktionscode as code 0. It keeps headers without a matching code, whose
            // acod_bez is then null. Rows are excluded when either pmak_deldat or pmak_deleditor
            // is set. Callers replace <<PlatzhalterWhere>> with an extra AND condition or with
            // nothing, and may remove ' TOP 500'.
            _SqlSelectKopfdaten = @"
SELECT TOP 500 pmak.*,
       acod_bez
  FROM dbo.pmak 
  LEFT JOIN dbo.acod
         ON acod_Mandant = pmak_mandant
        AND acod_Aktionscode = ISNULL(pmak_aktionscode, 0)
 WHERE pmak_mandant = @Mandant 
   AND pmak_deldat IS NULL
   AND pmak_deleditor IS NULL
<<PlatzhalterWhere>>
";

            // The next number is the highest pmak_nummer of the pmak_mandant plus one, e.g. 41
            // gives 42. With no rows, MAX is null, ISNULL turns it into 0 and the result is 1.
            // Rows marked as deleted are counted too, so their numbers are not handed out again.
            _SqlSelectNeueLfdNr = @"
SELECT ISNULL(MAX(pmak_nummer), 0) + 1 AS 'pmak_nummer'
  FROM dbo.pmak
 WHERE pmak_mandant  = @Mandant
";
        }

        /// <summary>
        /// ist das entagegengesetzte Mapping
        /// </summary>
        /// <param name="datensatz">IDataRecord</param>
        /// <returns></returns>
        protected override GlobaleDefinitionen.Pmak _AktualisiereDatenobjektAus(IDataRecord datensatz, GlobaleDefinitionen.Pmak element)
        {
            // Copies only the acod_bez column joined in the header query; it lands in
            // Aktionsgrund, which ErzeugeDatenObjektAus does not set.
            element.Aktionsgrund = _ErmittleWert<string>(datensatz, "acod_bez");
            return element;
        }

        // ---------------------------------------------------------------------------------
        /// <summary>
        /// Ermittelt die Kopfdaten (lt. Folien Spec. Preismodul auf Seite 1 und 2)
        /// </summary>
        /// <param name="serverParameter"></param>
        /// <returns></returns>
        public ObservableCollection<GlobaleDefinitionen.Pmak> HoleAlleKopfdaten(GlobaleDefinitionen.ServerParameter serverParameter)
        {
            // Removing both the marker and ' TOP 500' makes this return every header not marked as
            // deleted, highest pmak_nummer first.
            var sql = _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", string.Empty).Replace(" TOP 500", string.Empty);
            sql += " ORDER BY pmak_nummer DESC";

            return _FuehreSqlStatementAus(serverParameter, sql);
        }

        public ObservableCollection<GlobaleDefinitionen.Pmak> HoleAlleNichtAbgelaufendenKopfdaten(GlobaleDefinitionen.ServerParameter serverParameter)
        {

            // A header counts as not expired when pmak_bis is now or later. A null pmak_bis is
            // replaced by GETDATE(), so headers without an end date always pass: pmak_bis
            // yesterday fails, pmak_bis null passes.
            var sql = _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", " AND (ISNULL(pmak_bis, GETDATE()) >= GETDATE())");
            sql = sql.Replace(" TOP 500", string.Empty);
            sql += " ORDER BY pmak_nummer DESC";

            return _FuehreSqlStatementAus(serverParameter, sql);
        }

        public ObservableCollection<GlobaleDefinitionen.Pmak> HoleAlleAbgelaufendenKopfdaten(GlobaleDefinitionen.ServerParameter serverParameter)
        {
            // Here the ORDER BY travels inside the replacement text and ' TOP 500' is kept. The
            // result is at most 500 expired headers, those with the highest pmak_nummer. Headers
            // with a null pmak_bis never count as expired.
            var sql = _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", " AND pmak_bis IS NOT NULL AND pmak_bis < GETDATE() ORDER BY pmak_nummer DESC");

            return _FuehreSqlStatementAus(serverParameter, sql);
        }

        public ObservableCollection<GlobaleDefinitionen.Pmak> HoleKopfFuer(GlobaleDefinitionen.ServerParameter serverParameter, int keyPmak)
        {
            // The key is passed as a filter criterion rather than as text in the SQL, and it goes
            // to _HoleAlleFuerFilter together with the template stripped of marker and TOP 500.
            var filterkriterien = _ErzeugeFilterkriterienFuer(keyPmak);
            var sqlSelect = _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", string.Empty).Replace(" TOP 500", string.Empty);

            return _HoleAlleFuerFilter(serverParameter, filterkriterien, sqlSelect);
        }

        private static List<GlobaleDefinitionen.Filterkriterium> _ErzeugeFilterkriterienFuer(int keyPmak)
        {
            // Builds a single equality criterion on pmak_key_pmak with Filtertyp left at its
            // default. nameof ties the column name to the Pmak property name, so renaming that
            // property changes the filtered column.
            var filterkriterien = new List<GlobaleDefinitionen.Filterkriterium>
            {
                new Filterkriterium
                {
                    Filtertyp = default(GlobaleDefinitionen.Filtertyp),
                    Operator = GlobaleDefinitionen.Operator.Gleich,
                    Tabellenfeld = nameof(GlobaleDefinitionen.Pmak.pmak_key_pmak),
                    Wert = keyPmak
                }
            };
            return filterkriterien;
        }

        public int ErmittleNaechsteLaufendeNummer(ServerParameter serverParameter)
        {
            int lfdNr;
            try
            {
                var sqlParameter = new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
                };
                // The scalar result is parsed through its string form. A null result makes
                // ToString throw, and text that is not an int raises the exception below; both end
                // in the catch.
                var wert = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlSelectNeueLfdNr, sqlParameter, CommandType.Text);
                if (!int.TryParse(wert.ToString(), out lfdNr))
                  throw new Exception("Fehler beim Wandeln des Abfrageergebnis: " + wert);
            }
            catch (Exception ex)
            {
                // Every failure, including the parse error above, is logged and replaced by an
                // InvalidDataException with a fixed message, without the original exception
                // attached as inner exception.
                LogSchreiber.SchreibeException(ex, serverParameter.UserId, "IPOS");
                throw new InvalidDataException("Preismodul: LfdNr - konnte nicht ermittelt werden!");
            }
            return lfdNr;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(GlobaleDefinitionen.Pmak element)
        {
            // The statement set in Loesche expects @PmakEditor. Here it carries pmak_deleditor, so
            // that value is written into both pmak_deleditor and pmak_editor of the marked row.
            var parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@PmakMandant", element.pmak_mandant),
                Abfragen.ErzeugeParameter("@PmakKeyPmak", element.pmak_key_pmak),
                Abfragen.ErzeugeParameter("@PmakEditor", element.pmak_deleditor)
            };
            return parameterListe;
        }

        public override void Loesche(ServerParameter serverParameter, Pmak element)
        {
            // Replaces the hard DELETE from _DefiniereGenerierteSqlStatements with an UPDATE
            // before base.Loesche is called. The UPDATE stamps pmak_deldat and pmak_editdat with
            // the server time and both editor columns with @PmakEditor. The row stays in dbo.pmak
            // but is excluded by every header query built on _SqlSelectKopfdaten.
            _SqlDelete = @"
UPDATE dbo.pmak 
   SET pmak_deldat = GETDATE(), pmak_deleditor = @PmakEditor, pmak_editdat = GETDATE(), pmak_editor = @PmakEditor
 WHERE pmak_mandant = @PmakMandant
   AND pmak_key_pmak = @PmakKeyPmak
";
            base.Loesche(serverParameter, element);
        }

        /// <summary>
        /// Prüft die Schlüsselfelder, die das Datenbankobjekt eindeutig identifizieren
        /// </summary>
        /// <param name="element"></param>
        protected override void _PruefeSchluesselFelder(GlobaleDefinitionen.Pmak element)
        {
            // Only pmak_mandant is checked, raising an ArgumentException without message when it
            // is 0 or less; pmak_key_pmak is not checked here.
            if (element.pmak_mandant <= 0)
                throw new ArgumentException();
        }

        public override GlobaleDefinitionen.Pmak ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Builds a Pmak from the pmak columns only, each read as the type of its property; the
            // joined acod_bez is left to _AktualisiereDatenobjektAus.
            GlobaleDefinitionen.Pmak datenobjekt = new GlobaleDefinitionen.Pmak();
            datenobjekt.pmak_mandant = _ErmittleWert<byte>(datensatz, "pmak_mandant");
            datenobjekt.pmak_key_pmak = _ErmittleWert<int>(datensatz, "pmak_key_pmak");
            datenobjekt.pmak_status = _ErmittleWert<byte>(datensatz, "pmak_status");
            datenobjekt.pmak_nummer = _ErmittleWert<int>(datensatz, "pmak_nummer");
            datenobjekt.pmak_bez = _ErmittleWert<string>(datensatz, "pmak_bez");
            datenobjekt.pmak_von = _ErmittleWert<DateTime>(datensatz, "pmak_von");
            datenobjekt.pmak_bis = _ErmittleWert<DateTime?>(datensatz, "pmak_bis");
            datenobjekt.pmak_filialen = _ErmittleWert<string>(datensatz, "pmak_filialen");
            datenobjekt.pmak_aktionscode = _ErmittleWert<int?>(datensatz, "pmak_aktionscode");
            datenobjekt.pmak_memo = _ErmittleWert<string>(datensatz, "pmak_memo");
            datenobjekt.pmak_filter = _ErmittleWert<string>(datensatz, "pmak_filter");
            datenobjekt.pmak_vk_aenderung = _ErmittleWert<byte>(datensatz, "pmak_vk_aenderung");
            datenobjekt.pmak_deaktivierte_laden = _ErmittleWert<bool>(datensatz, "pmak_deaktivierte_laden");
            datenobjekt.pmak_ohne_bestand_laden = _ErmittleWert<bool>(datensatz, "pmak_ohne_bestand_laden");
            datenobjekt.pmak_anlagedatum = _ErmittleWert<DateTime?>(datensatz, "pmak_anlagedatum");
            datenobjekt.pmak_editor = _ErmittleWert<short>(datensatz, "pmak_editor");
            datenobjekt.pmak_editdat = _ErmittleWert<DateTime>(datensatz, "pmak_editdat");
            datenobjekt.pmak_deldat = _ErmittleWert<DateTime?>(datensatz, "pmak_deldat");
            datenobjekt.pmak_deleditor = _ErmittleWert<short?>(datensatz, "pmak_deleditor");
            datenobjekt.pmak_filipreise_anlegen = _ErmittleWert<bool>(datensatz, "pmak_filipreise_anlegen");
            datenobjekt.pmak_alle_umsaetze_anzeigen = _ErmittleWert<bool>(datensatz, "pmak_alle_umsaetze_anzeigen");
            datenobjekt.pmak_artikelanzeige_gruppierung = _ErmittleWert<byte>(datensatz, "pmak_artikelanzeige_gruppierung");
            datenobjekt.pmak_taeglich = _ErmittleWert<bool>(datensatz, "pmak_taeglich");
            datenobjekt.pmak_aq_zeitraum_von = _ErmittleWert<DateTime?>(datensatz, "pmak_aq_zeitraum_von");
            datenobjekt.pmak_aq_zeitraum_bis = _ErmittleWert<DateTime?>(datensatz, "pmak_aq_zeitraum_bis");
            datenobjekt.pmak_aq_von = _ErmittleWert<decimal?>(datensatz, "pmak_aq_von");
            datenobjekt.pmak_aq_bis = _ErmittleWert<decimal?>(datensatz, "pmak_aq_bis");
            datenobjekt.pmak_profitability_von = _ErmittleWert<decimal?>(datensatz, "pmak_profitability_von");
            datenobjekt.pmak_profitability_bis = _ErmittleWert<decimal?>(datensatz, "pmak_profitability_bis");
            datenobjekt.pmak_abgeschlossen_am = _ErmittleWert<DateTime?>(datensatz, "pmak_abgeschlossen_am");
            // Marks the freshly built object as matching its database row.
            datenobjekt.Status = ElementStatus.Unveraendert;
            return datenobjekt;
        }

        /// <summary>
        /// "Erzeugt aus einem PreismodulKopf-Datenobjekt eine Liste von Parametern, die für die Datenbankoperation genutzt wird.
        /// </summary>
        /// <param name="element">PreismodulKopf-Datenobjekt mit den Daten des PreismodulKopf-Datensatzes.</param>
        /// <returns>IDataParameter[]</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(GlobaleDefinitionen.Pmak element)
        {
            // The names match the placeholders of both _SqlInsert and _SqlUpdate. The update text
            // has no @PmakAbgeschlossenAm placeholder, so that value only reaches the insert.
            var parameterListe = new IDataParameter[]
            {
                    Abfragen.ErzeugeParameter("@PmakMandant", element.pmak_mandant),
                    Abfragen.ErzeugeParameter("@PmakKeyPmak", element.pmak_key_pmak),
                    Abfragen.ErzeugeParameter("@PmakStatus", element.pmak_status),
                    Abfragen.ErzeugeParameter("@PmakNummer", element.pmak_nummer),
                    Abfragen.ErzeugeParameter("@PmakBez", element.pmak_bez),
                    Abfragen.ErzeugeParameter("@PmakVon", element.pmak_von),
                    Abfragen.ErzeugeParameter("@PmakBis", element.pmak_bis),
                    Abfragen.ErzeugeParameter("@PmakFilialen", element.pmak_filialen),
                    Abfragen.ErzeugeParameter("@PmakAktionscode", element.pmak_aktionscode),
                    Abfragen.ErzeugeParameter("@PmakMemo", element.pmak_memo),
                    Abfragen.ErzeugeParameter("@PmakFilter", element.pmak_filter),
                    Abfragen.ErzeugeParameter("@PmakVkAenderung", element.pmak_vk_aenderung),
                    Abfragen.ErzeugeParameter("@PmakDeaktivierteLaden", element.pmak_deaktivierte_laden),
                    Abfragen.ErzeugeParameter("@PmakOhneBestandLaden", element.pmak_ohne_bestand_laden),
                    Abfragen.ErzeugeParameter("@PmakAnlagedatum", element.pmak_anlagedatum),
                    Abfragen.ErzeugeParameter("@PmakEditor", element.pmak_editor),
                    Abfragen.ErzeugeParameter("@PmakEditdat", element.pmak_editdat),
                    Abfragen.ErzeugeParameter("@PmakDeldat", element.pmak_deldat),
                    Abfragen.ErzeugeParameter("@PmakDeleditor", element.pmak_deleditor),
                    Abfragen.ErzeugeParameter("@PmakFilipreiseAnlegen", element.pmak_filipreise_anlegen),
                    Abfragen.ErzeugeParameter("@PmakAlleUmsaetzeAnzeigen", element.pmak_alle_umsaetze_anzeigen),
                    Abfragen.ErzeugeParameter("@PmakArtikelanzeigeGruppierung", element.pmak_artikelanzeige_gruppierung),
                    Abfragen.ErzeugeParameter("@PmakTaeglich", element.pmak_taeglich),
                    Abfragen.ErzeugeParameter("@PmakAqZeitraumVon", element.pmak_aq_zeitraum_von),
                    Abfragen.ErzeugeParameter("@PmakAqZeitraumBis", element.pmak_aq_zeitraum_bis),
                    Abfragen.ErzeugeParameter("@PmakAqVon", element.pmak_aq_von),
                    Abfragen.ErzeugeParameter("@PmakAqBis", element.pmak_aq_bis),
                    Abfragen.ErzeugeParameter("@PmakProfitabilityVon", element.pmak_profitability_von),
                    Abfragen.ErzeugeParameter("@PmakProfitabilityBis", element.pmak_profitability_bis),
                    Abfragen.ErzeugeParameter("@PmakAbgeschlossenAm", element.pmak_abgeschlossen_am)

            };
            return parameterListe;
        }

        

        /// <summary>
        /// Prüft das PreismodulKopf-Datenobjekt auf alle Felder (Länge, gültige Werte usw.) und liefert ggf. Fehlermeldungen zurück.
        /// </summary>
        /// <param name="element">PreismodulKopf-Datenobjekt mit den PreismodulKopf-Daten (Werte in Feldern).</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(GlobaleDefinitionen.Pmak element)
        {
          // Replaces the current error list with the result of PmakPruefung.Pruefe for this
          // element.
          AktuelleFehlermeldungen = new PmakPruefung().Pruefe(element);
        }
    }
  
  /// <summary>
  /// Creates empty PmaAktion objects from any row and defines no generated SQL statements. Its key
  /// check and both parameter builders throw NotSupportedException on every call.
  /// </summary>
  public class PmaAktionMapper : DatenMapper<GlobaleDefinitionen.PmaAktion>, IPmaAktionMapper 
  {
    public override GlobaleDefinitionen.PmaAktion ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      // The row is not read; every result is a new PmaAktion with default values.
      return new GlobaleDefinitionen.PmaAktion();
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
    }

    protected override void _PruefeSchluesselFelder(PmaAktion element)
    {
      throw new NotSupportedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(PmaAktion element)
    {
      throw new NotSupportedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(PmaAktion element)
    {
      throw new NotSupportedException();
    }
  }
}
