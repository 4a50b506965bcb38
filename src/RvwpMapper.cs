/*
 * Maps rows of the dbo.rvwp table to Rvwp objects and back. It supplies the statements, parameter
 * arrays and record conversion that the DatenMapper base class uses for its generic reading,
 * inserting, updating and deleting. Beside that generic path, the mapper runs its own statements:
 * supplier-status and voucher updates for one key, a status reset and a cost lookup over a
 * comma-separated key list, and quantity sums per article group and variant. Most public methods
 * first replace AktuelleFehlermeldungen, so that field holds the outcome of the latest call. Key
 * lists arrive as text, are reduced to integers and spliced into an IN placeholder, while all
 * other values travel as parameters.
 */
using ElvoNex;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen.Artikel;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Enumerationen.Backend;
using GlobaleDefinitionen.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace ElvoNex.Datenzugriff
{
    // ReSharper disable once InconsistentNaming
    public class RvwpMapper : DatenMapper<Rvwp>, IRvwpMapper
    {
        #region SQL-Statements
        /// <summary>
        /// SQL-Statement zum Aktualisieren einer Retoure nach dem Drucken
        /// </summary>
        private string _SqlAktualisiereRetoureNachDemDrucken;

        /// <summary>
        /// SQL-Statement zum Setzen des Status Lieferant
        /// </summary>
        private string _SqlSetzeStatusLieferant;

        /// <summary>
        /// SQL-Statement zum Zurücksetzen des Status Lieferant
        /// </summary>
        private string _SqlSetzeStatusLieferantZurueck;

        /// <summary>
        /// SQL-Statement zum Holen der Gesamt-EK-Liste
        /// </summary>
        private string _SqlHoleEkListe;

        /// <summary>
        /// SQL-Statement zum Aktualisieren des Gutscheins
        /// </summary>
        private string _SqlUpdateGutschein;

        /// <summary>
        /// SQL-Statement zum Holen der Retourenmenge für einen bestimmten punktuellen Selektor
        /// </summary>
        private string _SqlHoleRetourenmenge;

        /// <summary>
        /// String für SQL-Statement zum Holen der Retourenmenge
        /// </summary>
        private string _SqlHoleRetourenmengeAusTempTabelle;
        #endregion // SQL-Statements

        #region Instanz-Methoden
        #region Implementierung abstrakter Basis-Methoden
        #region Definiere zusätzliche Sql-Statements
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short-list query returns only the client column of each row of the client, so
            // any object built from it carries rvwp_mandant and no other database value.
            _SqlSelectKurzliste = "SELECT rvwp_mandant FROM dbo.rvwp WHERE rvwp_mandant = @Mandant";

            // The CASE expression lets the supplier status only rise: a stored 2 with
            // @StatusLieferant 4 becomes 4, while a stored 4 with @StatusLieferant 2 stays 4.
            // Return number, position, editor and edit date are written in every case.
            _SqlAktualisiereRetoureNachDemDrucken = @"
UPDATE dbo.rvwp
   SET rvwp_retourennummer = @Retourennummer, 
       rvwp_retouren_posnr = @RetourenPosnr,
       rvwp_status_lieferant = CASE WHEN rvwp_status_lieferant < @StatusLieferant THEN @StatusLieferant ELSE rvwp_status_lieferant END,
       rvwp_editor = @Editor,
       rvwp_editdat = GETDATE()
WHERE rvwp_mandant = @Mandant 
 AND rvwp_key_rvwp = @KeyRvwp";
            // Applies the same only-rising rule as the print update but leaves return number and
            // position untouched. Editor and edit date change even when the status stays as it
            // was.
            _SqlSetzeStatusLieferant = @"
UPDATE dbo.rvwp 
   SET rvwp_status_lieferant = CASE WHEN rvwp_status_lieferant < @StatusLieferant THEN @StatusLieferant ELSE rvwp_status_lieferant END,
       rvwp_editor = @Editor,
       rvwp_editdat = GETDATE()
WHERE rvwp_mandant = @Mandant 
 AND rvwp_key_rvwp = @KeyRvwp";

            // Unlike the two statements above, this one writes the status as given, so it can also
            // lower it. A null @KeyWunsch keeps the stored value through ISNULL, the completion
            // date is cleared and the credit value set to 0. The IN list is text, not a parameter,
            // and must be replaced before execution.
            _SqlSetzeStatusLieferantZurueck = @"
UPDATE dbo.rvwp 
   SET rvwp_status_lieferant = @StatusLieferant,
       rvwp_key_wunsch = ISNULL(@KeyWunsch, rvwp_key_wunsch),
       rvwp_erledigungsdatum = NULL,
       rvwp_gutschriftswert = 0,
       rvwp_editor = @Editor,
       rvwp_editdat = GETDATE()
WHERE rvwp_mandant = @Mandant 
 AND rvwp_key_rvwp IN (<<@RvwpKeyListe>>)";
            
            // Reads nine columns for the listed keys. Because the client condition is part of the
            // WHERE clause, a listed key that belongs to another client yields no row.
            _SqlHoleEkListe = @"
SELECT rvwp_key_agru, rvwp_menge, rvwp_ek_brutto, rvwp_ek_netto, rvwp_reparatur, rvwp_sonstiges1, rvwp_sonstiges2, rvwp_key_rvwp, rvwp_key_fili FROM dbo.rvwp 
 WHERE rvwp_mandant = @Mandant
   AND rvwp_key_rvwp IN (<<@RvwpKeyListe>>)";

            // @KeyGuts and @Wert are written exactly as passed, while a null @Art keeps the stored
            // rvwp_antwortart through ISNULL.
            _SqlUpdateGutschein = @"
UPDATE dbo.rvwp 
   SET rvwp_key_guts = @KeyGuts,
       rvwp_gutscheinwert = @Wert,
       rvwp_antwortart = ISNULL(@Art, rvwp_antwortart),
       rvwp_editor = @Editor,
       rvwp_editdat = GETDATE()
WHERE rvwp_mandant = @Mandant 
 AND rvwp_key_rvwp = @KeyRvwp";
            
            // An aggregate without GROUP BY always yields one row, and ISNULL turns the sum of no
            // rows into 0 instead of NULL, so the caller gets 0 when nothing matches.
            _SqlHoleRetourenmenge = @"
SELECT ISNULL(SUM(rvwp_menge), 0) AS rvwp_menge FROM dbo.rvwp 
 WHERE rvwp_mandant = @Mandant
   AND rvwp_key_agru = @KeyAgru
   AND rvwp_key_aaus = @KeyAaus";

            // {0} is filled by string.Format with the temp table name, so the text must contain no
            // other braces. Only rows flagged as return or complaint count. Each cost column is
            // summed as quantity times unit value: rows with quantity 2 at net 10 and quantity 1
            // at net 4 give rvwp_menge 3 and rvwp_ek_netto 24, a total rather than a unit price.
            // <<PlatzhalterWhere>> is passed on unchanged in the text.
            _SqlHoleRetourenmengeAusTempTabelle = @"
SELECT 
rvwp_mandant, 
rvwp_key_agru, 
rvwp_key_aaus, 
rvwp_retoure, 
rvwp_reklamation, 
ISNULL(SUM(rvwp_menge), 0) AS rvwp_menge, 
SUM(rvwp_menge * rvwp_ek_netto) AS rvwp_ek_netto, 
SUM(rvwp_menge * rvwp_reparatur) AS rvwp_reparatur, 
SUM(rvwp_menge * rvwp_sonstiges1) AS rvwp_sonstiges1, 
SUM(rvwp_menge * rvwp_sonstiges2) AS rvwp_sonstiges2, 
SUM(rvwp_menge * rvwp_versandkosten) AS rvwp_versandkosten
FROM dbo.rvwp 
 WHERE rvwp_mandant = @Mandant
   AND rvwp_key_agru IN (SELECT data_key_agru FROM [{0}])
   AND (rvwp_retoure = 1 OR rvwp_reklamation = 1)
  <<PlatzhalterWhere>>
GROUP BY rvwp_mandant, rvwp_key_agru, rvwp_key_aaus, rvwp_retoure, rvwp_reklamation
ORDER BY rvwp_mandant, rvwp_key_agru, rvwp_key_aaus, rvwp_retoure, rvwp_reklamation";
        }
        #endregion // Definiere zusätzliche Sql-Statements

        /// <summary>
        /// Aktualisiert eine Retoure nach dem Drucken
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale...</param>
        /// <param name="keyRvwp">Primärschlüssel der Retoure</param>
        /// <param name="retourennummer">wurde gedruckt</param>
        /// <param name="posnr">wurde gedruckt</param>
        /// <param name="statusLieferant">auf Retoure versandt</param>
        public void AktualisiereRetoureNachDemDrucken(ServerParameter serverParameter, int keyRvwp, string retourennummer, int posnr, byte statusLieferant)
        {
            // A fresh error object per call. This method adds no message to it and has no catch
            // block, so an exception from the statement reaches the caller directly.
            this.AktuelleFehlermeldungen = new FehlerObjekt();

            // The parameter names built here must match the @ names in
            // _SqlAktualisiereRetoureNachDemDrucken.
            var parameter = this._ErstelleParameterFuerAktualisiereRetoureNachDemDrucken(serverParameter, keyRvwp, retourennummer, posnr, statusLieferant);

            // The result of the call is not used, so a key that matches no row changes nothing and
            // produces no message.
            this.Abfragen.FuehreStatementAus(serverParameter, this._SqlAktualisiereRetoureNachDemDrucken, parameter, CommandType.Text);
        }

        /// <summary>
        /// Erzeugt die Parameter-Liste für das SQL-Statement zum Aktualisieren der Retoure nach dem Drucken
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale...</param>
        /// <param name="keyRvwp">Primärschlüssel der Retoure</param>
        /// <param name="retourennummer">wurde gedruckt</param>
        /// <param name="posnr">wurde gedruckt</param>
        /// <param name="statusLieferant">auf Retoure versandt</param>
        /// <returns>Parameterliste für SQL-Statement</returns>
        private IDataParameter[] _ErstelleParameterFuerAktualisiereRetoureNachDemDrucken(ServerParameter serverParameter, int keyRvwp, string retourennummer, int posnr, byte statusLieferant)
        {
            // Editor and client come from serverParameter, not from the caller's other arguments,
            // so the row is stamped with serverParameter.Editor and can only be found within
            // serverParameter.Mandant.
            return new[] { this.Abfragen.ErzeugeParameter("@Retourennummer", retourennummer),
                           this.Abfragen.ErzeugeParameter("@RetourenPosnr", posnr),
                           this.Abfragen.ErzeugeParameter("@StatusLieferant", statusLieferant),
                           this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                           this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                           this.Abfragen.ErzeugeParameter("@KeyRvwp", keyRvwp) };
        }

        /// <summary>
        /// Setzt den Status Lieferant entsprechend
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyRvwp">Primschlüssel Retoure</param>
        /// <param name="statusLieferant">zu setzender Status</param>
        public void SetzeStatusLieferant(ServerParameter serverParameter, int keyRvwp, byte statusLieferant)
        {
            // Resets the error object; like the print update, this method catches no exceptions.
            this.AktuelleFehlermeldungen = new FehlerObjekt();

            // The SQL, not this code, decides whether the status actually rises, so passing a
            // lower status is allowed and simply leaves it.
            var parameter = this._ErstelleParameterFuerSetzeStatusLieferant(serverParameter, keyRvwp, statusLieferant);

            // With a status lower than the stored one the row's status stays, but editor and edit
            // date are still overwritten.
            this.Abfragen.FuehreStatementAus(serverParameter, this._SqlSetzeStatusLieferant, parameter, CommandType.Text);
        }

        /// <summary>
        /// Erstellt die Parameter für den Aufruf von SQL zum Setzen vom Status Lieferant
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyRvwp">Primschlüssel Retoure</param>
        /// <param name="statusLieferant">zu setzender Status</param>
        private IDataParameter[] _ErstelleParameterFuerSetzeStatusLieferant(ServerParameter serverParameter, int keyRvwp, byte statusLieferant)
        {
            return new[] { this.Abfragen.ErzeugeParameter("@StatusLieferant", statusLieferant),
                           this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                           this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                           this.Abfragen.ErzeugeParameter("@KeyRvwp", keyRvwp) };
        }

        /// <summary>
        /// Setzt bei einer Liste von KeyRvwp den Status Lieferant auf "Retoure vorbereitet" zurück
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyRvwpListe">KeyRvwp, die hier relevant sind, wegen Integrity FW auf String</param>
        /// <param name="keyWunsch">zu setzende KeyWunsch-Alternative</param>
        public void SetzeStatusLieferantZurueck(ServerParameter serverParameter, string keyRvwpListe, int? keyWunsch)
        {
            // Resets the error object before the reset statement; no exception is caught here
            // either.
            this.AktuelleFehlermeldungen = new FehlerObjekt();

            // The key list is not among the parameters; it reaches the statement as text in the
            // next step.
            var parameter = this._ErstelleParameterFuerSetzeStatusLieferantZurueck(serverParameter, keyRvwpListe, keyWunsch);

            // The raw list is cleaned first, so "12, 'x', 7" becomes "12, 7" and only that text
            // replaces the placeholder.
            var sql = this._SqlSetzeStatusLieferantZurueck.Replace("<<@RvwpKeyListe>>", _BereinigeKeyListe(keyRvwpListe));

            // Changes every matching row of the client in one statement, regardless of its current
            // supplier status.
            this.Abfragen.FuehreStatementAus(serverParameter, sql, parameter, CommandType.Text);
        }

        /// <summary>
        /// Erstellt die SQL-Parameter für den Aufruf des SQL-Statements für SetzeStatusLieferantZurueck()
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyRvwpListe">KeyRvwp, die hier relevant sind, wegen Integrity FW auf String</param>
        /// <param name="keyWunsch">zu setzende KeyWunsch-Alternative</param>
        private IDataParameter[] _ErstelleParameterFuerSetzeStatusLieferantZurueck(ServerParameter serverParameter, string keyRvwpListe, int? keyWunsch)
        {
            // The status is always 3 here, whatever the caller wants. keyWunsch may be null, which
            // the SQL turns into keeping the stored wish key.
            return new[] { this.Abfragen.ErzeugeParameter("@StatusLieferant", (byte)3),
                           this.Abfragen.ErzeugeParameter("@KeyWunsch", keyWunsch),
                           this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                           this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };
        }

        /// <summary>
        /// Baut aus einer kommaseparierten Schlüsselliste eine Liste, die nur aus Ganzzahlen besteht
        /// </summary>
        /// <param name="keyListe">Kommaseparierte Liste von Schlüsseln</param>
        /// <returns>Kommaseparierte Liste der gültigen Schlüssel</returns>
        private static string _BereinigeKeyListe(string keyListe)
        {
            // Null or empty input returns an empty string, which then replaces the IN placeholder.
            if (string.IsNullOrEmpty(keyListe))
                return string.Empty;

            // Holds the normalized keys as text so they can be joined without further formatting.
            var keys = new List<string>();
            // Splits on commas only; a token such as "1;2" fails to parse as a whole and is
            // dropped, taking both numbers with it.
            foreach (var teil in keyListe.Split(','))
            {
                int key;
                // Spaces are removed first, then single quotes at either end, so " '42' " parses
                // as 42. NumberStyles.Integer allows a leading sign but no thousands separators or
                // decimals, and values outside the int range fail and are skipped. Reformatting
                // with the invariant culture turns "+5" into "5" and "007" into "7".
                if (int.TryParse(teil.Trim().Trim('\''), NumberStyles.Integer, CultureInfo.InvariantCulture, out key))
                    keys.Add(key.ToString(CultureInfo.InvariantCulture));
            }

            // Joined with comma and space. Duplicates are kept, so "3,3" gives "3, 3", which in an
            // IN list matches the same rows as a single 3.
            return string.Join(", ", keys);
        }

        /// <summary>
        /// holt anhand des mitgelieferten Wertes genau das/die Element/e mit dem/den Wert/en des Bezugsfeldes
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyRvwpListe">Kommaseparierte Liste von rvwp_key_rvwp</param>
        /// <returns>Liste von Retouren</returns>
        public IList<Rvwp> HoleWerteFuer(ServerParameter serverParameter, string keyRvwpListe)
        {
            // Resets the error object; this read catches no exceptions.
            this.AktuelleFehlermeldungen = new FehlerObjekt();
            // Only the client is a parameter; the key list goes into the text. The builder's name
            // refers to the cost list that this statement reads.
            var parameter = this._ErstelleParameterFuerHoleGesamtEkListe(serverParameter);
            // Same cleaning as the status reset, so invalid tokens drop out without a message and
            // the result simply has fewer rows.
            var sql = this._SqlHoleEkListe.Replace("<<@RvwpKeyListe>>", _BereinigeKeyListe(keyRvwpListe));
            // Runs the query through the base class and returns its Rvwp list. Only the nine
            // selected columns come from the database.
            return this._FuehreSqlStatementAus(serverParameter, parameter, sql);
        }

        /// <summary>
        /// Erstellt die Parameter für den SQL-Aufruf zum Holen der Gesamt-EK-Liste
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale...</param>
        /// <returns>SQL-DataParameter</returns>
        private IDataParameter[] _ErstelleParameterFuerHoleGesamtEkListe(ServerParameter serverParameter)
        {
            return new [] { this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };
        }

        /// <summary>
        /// Aktualisiert den Gutschriftswert
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale...</param>
        /// <param name="elemente">Elemente, die es zu aktualisieren gilt</param>
        public void SpeichereGutschrift(ServerParameter serverParameter, IList<Rvwp> elemente)
        {
            // Keeps the current update statement so that the finally block can put it back.
            var temp = this._SqlUpdate;

            // This statement writes only the credit value, edit date and editor. SpeichereListe
            // still receives the whole elements, and no other field changed on them is written by
            // this statement. The method does not reset AktuelleFehlermeldungen before saving.
            this._SqlUpdate = @"
UPDATE dbo.rvwp
    SET rvwp_gutschriftswert = @RvwpGutschriftswert,
        rvwp_editdat = @RvwpEditdat,
        rvwp_editor = @RvwpEditor
WHERE rvwp_mandant = @RvwpMandant
AND rvwp_key_rvwp = @RvwpKeyRvwp";
            
            // An exception here is logged and not rethrown. Its message is added to
            // AktuelleFehlermeldungen, so the caller can tell that saving failed.
            try
            {
                // Saves while the narrower statement sits in _SqlUpdate.
                this.SpeichereListe(serverParameter, elemente);
            }
            catch (Exception ex)
            {
                // Logged under the caller's user id with the fixed source name "RvwpMapper"; the
                // exception goes no further than this method.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, "Fehler beim Speichern der Liste.", serverParameter.UserId, "RvwpMapper", ex);
                // Since this method never clears AktuelleFehlermeldungen, the message joins
                // whatever an earlier call left there, so the caller should reset or inspect the
                // field with that in mind.
                this._ErweitereAktuelleFehlermeldungenUm("Unbekannter Fehler:" + Environment.NewLine + ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so later saves through this instance use
                // the full update statement again instead of keeping the narrower one.
                this._SqlUpdate = temp;
            }
        }

        /// <summary>
        /// Saves a list of returns but writes only the columns named in the statement below, and
        /// returns the error object, so the caller can test the outcome without reading the field.
        /// </summary>
        public FehlerObjekt UpdateListeRvwp(ServerParameter serverParameter, IList<Rvwp> elemente)
        {
            // Same save-and-restore pattern as SpeichereGutschrift, so the shared _SqlUpdate field
            // is narrowed only while this call runs.
            var temp = this._SqlUpdate;
            // Columns missing here, such as quantity, prices, costs or supplier status, keep their
            // stored values even when the elements carry changes to them.
            this._SqlUpdate = @"
UPDATE dbo.rvwp SET 
    rvwp_key_wo = @RvwpKeyWo,
    rvwp_erledigungsdatum = @RvwpErledigungsdatum,
    rvwp_reva = @RvwpReva,
    rvwp_versandkosten = @RvwpVersandkosten,
    rvwp_we_datum = @RvwpWeDatum,
    rvwp_lieferscheinnummer = @RvwpLieferscheinnummer,
    rvwp_rechnungsnummer = @RvwpRechnungsnummer,
    rvwp_bemerkung = @RvwpBemerkung,
    rvwp_key_grund = @RvwpKeyGrund,
    rvwp_key_wunsch = @RvwpKeyWunsch,
    rvwp_editor = @RvwpEditor,
    rvwp_editdat = @RvwpEditdat,
    rvwp_retoure = @RvwpRetoure,
    rvwp_reklamation = @RvwpReklamation
WHERE rvwp_mandant = @RvwpMandant
  AND rvwp_key_rvwp = @RvwpKeyRvwp";
            // The error object is reset before saving, so the object returned below holds only
            // messages from this call. An exception is logged and its message is added to it.
            this.AktuelleFehlermeldungen = new FehlerObjekt();
            try
            {
                // Saves while the narrower statement sits in _SqlUpdate.
                this.SpeichereListe(serverParameter, elemente);
            }
            catch (Exception ex)
            {
                // Logged under the caller's user id; the exception does not leave this method.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, "Fehler beim Speichern der Liste.", serverParameter.UserId, "RvwpMapper", ex);
                this._ErweitereAktuelleFehlermeldungenUm("Unbekannter Fehler:" + Environment.NewLine + ex.Message);
            }
            finally
            {
                // Restores the full statement before the error object is handed back.
                this._SqlUpdate = temp;
            }

            // Returns the field itself, so the caller holds the object AktuelleFehlermeldungen
            // points to; a later call that does not reset the field, such as SpeichereGutschrift,
            // adds its messages to this same object.
            return this.AktuelleFehlermeldungen;
        }

        /// <summary>
        /// Wraps _UpdateGutschein so that a failure comes back as messages in the returned error
        /// object instead of as an exception.
        /// </summary>
        public FehlerObjekt UpdateGutschein(ServerParameter serverParameter, int keyRvwp, int? keyGuts, decimal? gutscheinwert, byte? antwortart)
        {
            // Reset so the returned object holds only this call's messages; on success it stays
            // empty.
            this.AktuelleFehlermeldungen = new FehlerObjekt();

            try
            {
                this._UpdateGutschein(serverParameter, keyRvwp, keyGuts, gutscheinwert, antwortart);
            }
            catch (Exception exception)
            {
                // Null values appear as 0 in the log text, so a missing voucher key and a voucher
                // key of 0 read the same in the log.
                LogSchreiber.SchreibeLogEintrag(LogLevel.Fehler, string.Format("RvwpMapper: Fehler beim Aktualisieren des Gutscheins (KeyRvwp: {0}) KeyGuts {1} Gutscheinwert {2}.", keyRvwp, keyGuts ??  0, gutscheinwert ?? 0), serverParameter.UserId, "RvwpMapper", exception);
                // The exception text becomes the caller's only hint about the failure, since the
                // exception is not rethrown.
                this._ErweitereAktuelleFehlermeldungenUm("Unbekannter Fehler:" + Environment.NewLine + exception.Message);
            }

            // Returned both on success and on failure; an empty object means no exception
            // occurred.
            return this.AktuelleFehlermeldungen;
        }

        /// <summary>
        /// Builds the parameters and runs the voucher statement. It has no error handling of its
        /// own and relies on UpdateGutschein to catch and record failures.
        /// </summary>
        private void _UpdateGutschein(ServerParameter serverParameter, int keyRvwp, int? keyGuts, decimal? gutscheinwert, byte? antwortart)
        {
            // Parameter names must match _SqlUpdateGutschein. A null antwortart leaves the stored
            // answer type unchanged through ISNULL in the SQL, while null key or value are passed
            // on as they are.
            var param = new IDataParameter[]
            {
                this.Abfragen.ErzeugeParameter("@KeyGuts", keyGuts),
                this.Abfragen.ErzeugeParameter("@Wert", gutscheinwert),
                this.Abfragen.ErzeugeParameter("@Art", antwortart),
                this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                this.Abfragen.ErzeugeParameter("@KeyRvwp", keyRvwp)
            };

            // The result of the call is not used, so an unknown keyRvwp changes nothing and
            // reports nothing.
            this.Abfragen.FuehreStatementAus(serverParameter, this._SqlUpdateGutschein, param, CommandType.Text);
        }
        #endregion // Implementierung abstrakter Basis-Methoden

        #region Implementierung von IRvwpMapper
        /// <summary>
        /// Holt die Kennzahlen (Retourenmenge) für eine Artikelgruppe und Ausprägung
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyAagru">Artikelgruppe, für die die Retourenmenge ermittelt wird</param>
        /// <param name="keyAaus">relevante Ausprägung</param>
        /// <returns>Kennzahlen-Object</returns>
        public KennzahlenWerteRvwp HoleKennzahlenWerte(ServerParameter serverParameter, int keyAagru, byte keyAaus)
        {
            // Resets the error object; this read catches no exceptions.
            this.AktuelleFehlermeldungen = new FehlerObjekt();

            // Client, article group and variant become the three parameters of the sum query.
            var parameter = this._ErzeugeParameterFuerRetourenmenge(serverParameter, keyAagru, keyAaus);

            // Reuses the generic row query; the aggregate yields a single row, whose rvwp_menge
            // column carries the sum.
            var retourenmenge = this._FuehreSqlStatementAus(serverParameter, parameter, this._SqlHoleRetourenmenge);
            // Guard for an empty result; when it applies, a new KennzahlenWerteRvwp is returned
            // without Retourenmenge being set here.
            if (!retourenmenge.HatElemente())
                return new KennzahlenWerteRvwp();

            // Reads only the first row; with returns of 3 and 2 for the same group and variant the
            // query sums to 5, which lands in Retourenmenge.
            return new KennzahlenWerteRvwp { Retourenmenge = retourenmenge.First().rvwp_menge };
        }

        /// <summary>
        /// Erzeugt die Parameter für die SQL-Methode, welche die Retoure berechnet
        /// </summary>
        /// <param name="serverParameter">Mandant, User, Filiale usw.</param>
        /// <param name="keyAgru">für die Retoure berechnet wird</param>
        /// <param name="keyAaus">relevante Ausprägung</param>
        private IDataParameter[] _ErzeugeParameterFuerRetourenmenge(ServerParameter serverParameter, int keyAgru, byte keyAaus)
        {
            // The types follow the caller's signature, with the variant passed as a byte.
            return new[] { this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                           this.Abfragen.ErzeugeParameter("@KeyAgru", keyAgru),
                           this.Abfragen.ErzeugeParameter("@KeyAaus", keyAaus) };
        }

        /// <summary>
        /// holt die summierten Retourenmengen für die Schlüssel aus der TempTabelle
        /// </summary>
        /// <param name="parameter">serverparameter</param>
        /// <param name="tabellenname">name der TempTabelle mit den keys für die die Retourenmengen aus rvwp geholt werden sollen</param>
        /// <param name="filter">nutz aktuell filter der ArtikelVerwaltung</param>
        /// <returns>summierte Retourenmengen</returns>
        public IList<Rvwp> HoleRetourenmenge(ServerParameter parameter, string tabellenname, IList<Filterkriterium> filter)
        {
            // Each closing bracket in the table name is doubled, so a]b becomes [a]]b] inside the
            // square-bracket quoting of SQL Server. A null name stays null and string.Format
            // inserts nothing, giving []. The formatted statement and the filter list go to the
            // base class's filter query, which returns the grouped sums as Rvwp objects.
            return base._HoleAlleFuerFilter(parameter, filter, string.Format(_SqlHoleRetourenmengeAusTempTabelle, tabellenname?.Replace("]", "]]")));
        }
        #endregion // Implementierung von IRvwpMapper
        
        #region Überschriebene Methoden von DatenMapper
        /// <summary>
        /// Defniert die Sql-Statements für diesen Mapper
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Select-all uses @Mandant, while the single-row, delete and save statements use
            // @RvwpMandant, so the two groups need differently named client parameters.
            this._SqlSelectAlle = "SELECT * FROM dbo.rvwp WHERE rvwp_mandant = @Mandant";
            // Selects by client and key under the same parameter names that
            // _ErstelleParameterListeFuerLoeschung builds.
            this._SqlSelectEinen = "SELECT * FROM dbo.rvwp WHERE rvwp_mandant = @RvwpMandant   AND rvwp_key_rvwp = @RvwpKeyRvwp";
            // The insert supplies rvwp_key_rvwp as a value, so the key must already be set on the
            // element before saving. The column list and the VALUES list must stay in the same
            // order, and each @ name must appear in _ErstelleParameterListeFuerSpeicherung.
            this._SqlInsert = @"INSERT dbo.rvwp
                                            (rvwp_mandant, rvwp_key_rvwp, rvwp_retourenart, rvwp_key_lief,
                                              rvwp_key_agru, rvwp_key_aaus, rvwp_key_kund, rvwp_key_kdap,
                                              rvwp_key_fili, rvwp_key_pers, rvwp_pos_ref, rvwp_menge,
                                              rvwp_bonnr, rvwp_bezeichnung, rvwp_kaufdatum, rvwp_we_datum,
                                              rvwp_lieferscheinnummer, rvwp_rechnungsnummer, rvwp_gesamtbestand_uebernehmen, rvwp_weite,
                                              rvwp_erledigungsdatum, rvwp_kunde_hat_ersatz, rvwp_bestand_reduzieren, rvwp_ek_brutto,
                                              rvwp_rabatt_proz, rvwp_ek_netto, rvwp_reparatur, rvwp_sonstiges1,
                                              rvwp_sonstiges2, rvwp_vk_ist_brutto, rvwp_status_kunde, rvwp_status_lieferant,
                                              rvwp_retourennummer, rvwp_ruecksendenummer, rvwp_anlagedatum, rvwp_bemerkung,
                                              rvwp_ersatztext, rvwp_reva, rvwp_versandkosten, rvwp_versandkosten_mwst_proz,
                                              rvwp_kosten_mwst_proz, rvwp_kund_benachrichtigung, rvwp_kund_benachrichtigt_am, rvwp_vertrauenslimit,
                                              rvwp_adre_ansart, rvwp_status, rvwp_editor, rvwp_editdat,
                                              rvwp_retouren_posnr, rvwp_gutschriftswert, rvwp_antwort_datum, rvwp_bestand_gebucht,
                                              rvwp_key_fili_bestand, rvwp_kunde_informiert, rvwp_key_grund, rvwp_key_wunsch,
                                              rvwp_key_wo, rvwp_retourennummer_kasse, rvwp_retourennummer_kasse_bereinigt, rvwp_bonnr_bereinigt,
                                              rvwp_antwortart, rvwp_gutscheinwert, rvwp_kopfzeile, rvwp_kunde_veroeffentlicht_am,
                                              rvwp_key_guts, rvwp_bemerkungKundenanschreiben, rvwp_retoure, rvwp_reklamation,
                                              rvwp_anlageeditor, rvwp_key_rvwp_ursprung)
                                      VALUES (@RvwpMandant, @RvwpKeyRvwp, @RvwpRetourenart, @RvwpKeyLief,
                                              @RvwpKeyAgru, @RvwpKeyAaus, @RvwpKeyKund, @RvwpKeyKdap,
                                              @RvwpKeyFili, @RvwpKeyPers, @RvwpPosRef, @RvwpMenge,
                                              @RvwpBonnr, @RvwpBezeichnung, @RvwpKaufdatum, @RvwpWeDatum,
                                              @RvwpLieferscheinnummer, @RvwpRechnungsnummer, @RvwpGesamtbestandUebernehmen, @RvwpWeite,
                                              @RvwpErledigungsdatum, @RvwpKundeHatErsatz, @RvwpBestandReduzieren, @RvwpEkBrutto,
                                              @RvwpRabattProz, @RvwpEkNetto, @RvwpReparatur, @RvwpSonstiges1,
                                              @RvwpSonstiges2, @RvwpVkIstBrutto, @RvwpStatusKunde, @RvwpStatusLieferant,
                                              @RvwpRetourennummer, @RvwpRuecksendenummer, @RvwpAnlagedatum, @RvwpBemerkung,
                                              @RvwpErsatztext, @RvwpReva, @RvwpVersandkosten, @RvwpVersandkostenMwstProz,
                                              @RvwpKostenMwstProz, @RvwpKundBenachrichtigung, @RvwpKundBenachrichtigtAm, @RvwpVertrauenslimit,
                                              @RvwpAdreAnsart, @RvwpStatus, @RvwpEditor, @RvwpEditdat,
                                              @RvwpRetourenPosnr, @RvwpGutschriftswert, @RvwpAntwortDatum, @RvwpBestandGebucht,
                                              @RvwpKeyFiliBestand, @RvwpKundeInformiert, @RvwpKeyGrund, @RvwpKeyWunsch,
                                              @RvwpKeyWo, @RvwpRetourennummerKasse, @RvwpRetourennummerKasseBereinigt, @RvwpBonnrBereinigt,
                                              @RvwpAntwortart, @RvwpGutscheinwert, @RvwpKopfzeile, @RvwpKundeVeroeffentlichtAm,
                                              @RvwpKeyGuts, @RvwpBemerkungKundenanschreiben, @RvwpRetoure, @RvwpReklamation,
                                              @RvwpAnlageeditor, @RvwpKeyRvwpUrsprung)";
            // Writes every column except the two key columns, which appear only in WHERE.
            // SpeichereGutschrift and UpdateListeRvwp replace this field with narrower statements
            // while they run and restore it afterwards.
            this._SqlUpdate = @" UPDATE dbo.rvwp 
   SET rvwp_retourenart = @RvwpRetourenart,
       rvwp_key_lief = @RvwpKeyLief,
       rvwp_key_agru = @RvwpKeyAgru,
       rvwp_key_aaus = @RvwpKeyAaus,
       rvwp_key_kund = @RvwpKeyKund,
       rvwp_key_kdap = @RvwpKeyKdap,
       rvwp_key_fili = @RvwpKeyFili,
       rvwp_key_pers = @RvwpKeyPers,
       rvwp_pos_ref = @RvwpPosRef,
       rvwp_menge = @RvwpMenge,
       rvwp_bonnr = @RvwpBonnr,
       rvwp_bezeichnung = @RvwpBezeichnung,
       rvwp_kaufdatum = @RvwpKaufdatum,
       rvwp_we_datum = @RvwpWeDatum,
       rvwp_lieferscheinnummer = @RvwpLieferscheinnummer,
       rvwp_rechnungsnummer = @RvwpRechnungsnummer,
       rvwp_gesamtbestand_uebernehmen = @RvwpGesamtbestandUebernehmen,
       rvwp_weite = @RvwpWeite,
       rvwp_erledigungsdatum = @RvwpErledigungsdatum,
       rvwp_kunde_hat_ersatz = @RvwpKundeHatErsatz,
       rvwp_bestand_reduzieren = @RvwpBestandReduzieren,
       rvwp_ek_brutto = @RvwpEkBrutto,
       rvwp_rabatt_proz = @RvwpRabattProz,
       rvwp_ek_netto = @RvwpEkNetto,
       rvwp_reparatur = @RvwpReparatur,
       rvwp_sonstiges1 = @RvwpSonstiges1,
       rvwp_sonstiges2 = @RvwpSonstiges2,
       rvwp_vk_ist_brutto = @RvwpVkIstBrutto,
       rvwp_status_kunde = @RvwpStatusKunde,
       rvwp_status_lieferant = @RvwpStatusLieferant,
       rvwp_retourennummer = @RvwpRetourennummer,
       rvwp_ruecksendenummer = @RvwpRuecksendenummer,
       rvwp_anlagedatum = @RvwpAnlagedatum,
       rvwp_bemerkung = @RvwpBemerkung,
       rvwp_ersatztext = @RvwpErsatztext,
       rvwp_reva = @RvwpReva,
       rvwp_versandkosten = @RvwpVersandkosten,
       rvwp_versandkosten_mwst_proz = @RvwpVersandkostenMwstProz,
       rvwp_kosten_mwst_proz = @RvwpKostenMwstProz,
       rvwp_kund_benachrichtigung = @RvwpKundBenachrichtigung,
       rvwp_kund_benachrichtigt_am = @RvwpKundBenachrichtigtAm,
       rvwp_vertrauenslimit = @RvwpVertrauenslimit,
       rvwp_adre_ansart = @RvwpAdreAnsart,
       rvwp_status = @RvwpStatus,
       rvwp_editor = @RvwpEditor,
       rvwp_editdat = @RvwpEditdat,
       rvwp_retouren_posnr = @RvwpRetourenPosnr,
       rvwp_gutschriftswert = @RvwpGutschriftswert,
       rvwp_antwort_datum = @RvwpAntwortDatum,
       rvwp_bestand_gebucht = @RvwpBestandGebucht,
       rvwp_key_fili_bestand = @RvwpKeyFiliBestand,
       rvwp_kunde_informiert = @RvwpKundeInformiert,
       rvwp_key_grund = @RvwpKeyGrund,
       rvwp_key_wunsch = @RvwpKeyWunsch,
       rvwp_key_wo = @RvwpKeyWo,
       rvwp_retourennummer_kasse = @RvwpRetourennummerKasse,
       rvwp_retourennummer_kasse_bereinigt = @RvwpRetourennummerKasseBereinigt,
       rvwp_bonnr_bereinigt = @RvwpBonnrBereinigt,
       rvwp_antwortart = @RvwpAntwortart,
       rvwp_gutscheinwert = @RvwpGutscheinwert,
       rvwp_kopfzeile = @RvwpKopfzeile,
       rvwp_kunde_veroeffentlicht_am = @RvwpKundeVeroeffentlichtAm,
       rvwp_key_guts = @RvwpKeyGuts,
       rvwp_bemerkungKundenanschreiben = @RvwpBemerkungKundenanschreiben,
       rvwp_retoure = @RvwpRetoure,
       rvwp_reklamation = @RvwpReklamation,
       rvwp_anlageeditor = @RvwpAnlageeditor,
       rvwp_key_rvwp_ursprung = @RvwpKeyRvwpUrsprung
 WHERE rvwp_mandant = @RvwpMandant
   AND rvwp_key_rvwp = @RvwpKeyRvwp";
            // Deletes one row, identified by client and key.
            this._SqlDelete = "DELETE FROM dbo.rvwp WHERE rvwp_mandant = @RvwpMandant   AND rvwp_key_rvwp = @RvwpKeyRvwp";

            // The text holds only the client condition, so run as it stands it removes every row
            // of that client.
            this._SqlDeleteFuerFilter = "DELETE FROM dbo.rvwp WHERE rvwp_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft, ob alle Felder des SChlüssels gefüllt sind
        /// </summary>
        /// <param name="element">Element, das auszuwerten ist</param>
        protected override void _PruefeSchluesselFelder(Rvwp element)
        {
            // The client is a byte, so this check fails only for 0; the return key itself is not
            // checked here.
            if (element.rvwp_mandant <= 0)
            {
                // Thrown without a message or parameter name, so the caller sees only the
                // exception type.
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Erzeugt aus dem jeweiligen Datensatz das korrekte Datenobjekt
        /// </summary>
        /// <param name="datensatz">gelesener Datensatz</param>
        /// <returns>Datenobjekt mit den Daten</returns>
        public override Rvwp ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // A new object per record, so no values carry over from one row to the next.
            var element = new Rvwp();

            // Each column is read by name with the type of its property. The nullable reads, such
            // as int? for rvwp_key_kund, mark the properties that the object allows to stay empty.
            element.rvwp_mandant = this._ErmittleWert<byte>(datensatz, "rvwp_mandant");
            element.rvwp_key_rvwp = this._ErmittleWert<int>(datensatz, "rvwp_key_rvwp");
            element.rvwp_retourenart = this._ErmittleWert<short>(datensatz, "rvwp_retourenart");
            element.rvwp_key_lief = this._ErmittleWert<int>(datensatz, "rvwp_key_lief");
            element.rvwp_key_agru = this._ErmittleWert<int>(datensatz, "rvwp_key_agru");
            element.rvwp_key_aaus = this._ErmittleWert<byte>(datensatz, "rvwp_key_aaus");
            element.rvwp_key_kund = this._ErmittleWert<int?>(datensatz, "rvwp_key_kund");
            element.rvwp_key_kdap = this._ErmittleWert<int>(datensatz, "rvwp_key_kdap");
            element.rvwp_key_fili = this._ErmittleWert<int>(datensatz, "rvwp_key_fili");
            element.rvwp_key_pers = this._ErmittleWert<int>(datensatz, "rvwp_key_pers");
            element.rvwp_pos_ref = this._ErmittleWert<byte>(datensatz, "rvwp_pos_ref");
            element.rvwp_menge = this._ErmittleWert<int>(datensatz, "rvwp_menge");
            element.rvwp_bonnr = this._ErmittleWert<string>(datensatz, "rvwp_bonnr");
            element.rvwp_bezeichnung = this._ErmittleWert<string>(datensatz, "rvwp_bezeichnung");
            element.rvwp_kaufdatum = this._ErmittleWert<DateTime>(datensatz, "rvwp_kaufdatum");
            element.rvwp_we_datum = this._ErmittleWert<DateTime?>(datensatz, "rvwp_we_datum");
            element.rvwp_lieferscheinnummer = this._ErmittleWert<string>(datensatz, "rvwp_lieferscheinnummer");
            element.rvwp_rechnungsnummer = this._ErmittleWert<string>(datensatz, "rvwp_rechnungsnummer");
            element.rvwp_gesamtbestand_uebernehmen = this._ErmittleWert<bool>(datensatz, "rvwp_gesamtbestand_uebernehmen");
            element.rvwp_weite = this._ErmittleWert<string>(datensatz, "rvwp_weite");
            element.rvwp_erledigungsdatum = this._ErmittleWert<DateTime?>(datensatz, "rvwp_erledigungsdatum");
            element.rvwp_kunde_hat_ersatz = this._ErmittleWert<bool>(datensatz, "rvwp_kunde_hat_ersatz");
            element.rvwp_bestand_reduzieren = this._ErmittleWert<bool>(datensatz, "rvwp_bestand_reduzieren");
            element.rvwp_ek_brutto = this._ErmittleWert<decimal>(datensatz, "rvwp_ek_brutto");
            element.rvwp_rabatt_proz = this._ErmittleWert<decimal>(datensatz, "rvwp_rabatt_proz");
            element.rvwp_ek_netto = this._ErmittleWert<decimal>(datensatz, "rvwp_ek_netto");
            element.rvwp_reparatur = this._ErmittleWert<decimal>(datensatz, "rvwp_reparatur");
            element.rvwp_sonstiges1 = this._ErmittleWert<decimal>(datensatz, "rvwp_sonstiges1");
            element.rvwp_sonstiges2 = this._ErmittleWert<decimal>(datensatz, "rvwp_sonstiges2");
            element.rvwp_vk_ist_brutto = this._ErmittleWert<decimal>(datensatz, "rvwp_vk_ist_brutto");
            element.rvwp_status_kunde = this._ErmittleWert<byte>(datensatz, "rvwp_status_kunde");
            element.rvwp_status_lieferant = this._ErmittleWert<byte>(datensatz, "rvwp_status_lieferant");
            element.rvwp_retourennummer = this._ErmittleWert<string>(datensatz, "rvwp_retourennummer");
            element.rvwp_ruecksendenummer = this._ErmittleWert<string>(datensatz, "rvwp_ruecksendenummer");
            element.rvwp_anlagedatum = this._ErmittleWert<DateTime>(datensatz, "rvwp_anlagedatum");
            element.rvwp_bemerkung = this._ErmittleWert<string>(datensatz, "rvwp_bemerkung");
            element.rvwp_ersatztext = this._ErmittleWert<string>(datensatz, "rvwp_ersatztext");
            element.rvwp_reva = this._ErmittleWert<string>(datensatz, "rvwp_reva");
            element.rvwp_versandkosten = this._ErmittleWert<decimal>(datensatz, "rvwp_versandkosten");
            element.rvwp_versandkosten_mwst_proz = this._ErmittleWert<decimal>(datensatz, "rvwp_versandkosten_mwst_proz");
            element.rvwp_kosten_mwst_proz = this._ErmittleWert<decimal>(datensatz, "rvwp_kosten_mwst_proz");
            element.rvwp_kund_benachrichtigung = this._ErmittleWert<short?>(datensatz, "rvwp_kund_benachrichtigung");
            element.rvwp_kund_benachrichtigt_am = this._ErmittleWert<DateTime?>(datensatz, "rvwp_kund_benachrichtigt_am");
            element.rvwp_vertrauenslimit = this._ErmittleWert<bool>(datensatz, "rvwp_vertrauenslimit");
            element.rvwp_adre_ansart = this._ErmittleWert<short>(datensatz, "rvwp_adre_ansart");
            element.rvwp_status = this._ErmittleWert<byte>(datensatz, "rvwp_status");
            element.rvwp_editor = this._ErmittleWert<short>(datensatz, "rvwp_editor");
            element.rvwp_editdat = this._ErmittleWert<DateTime>(datensatz, "rvwp_editdat");
            element.rvwp_retouren_posnr = this._ErmittleWert<int>(datensatz, "rvwp_retouren_posnr");
            element.rvwp_gutschriftswert = this._ErmittleWert<decimal>(datensatz, "rvwp_gutschriftswert");
            element.rvwp_antwort_datum = this._ErmittleWert<DateTime?>(datensatz, "rvwp_antwort_datum");
            element.rvwp_bestand_gebucht = this._ErmittleWert<bool>(datensatz, "rvwp_bestand_gebucht");
            element.rvwp_key_fili_bestand = this._ErmittleWert<int?>(datensatz, "rvwp_key_fili_bestand");
            element.rvwp_kunde_informiert = this._ErmittleWert<bool>(datensatz, "rvwp_kunde_informiert");
            element.rvwp_key_grund = this._ErmittleWert<int?>(datensatz, "rvwp_key_grund");
            element.rvwp_key_wunsch = this._ErmittleWert<int?>(datensatz, "rvwp_key_wunsch");
            element.rvwp_key_wo = this._ErmittleWert<int?>(datensatz, "rvwp_key_wo");
            element.rvwp_retourennummer_kasse = this._ErmittleWert<string>(datensatz, "rvwp_retourennummer_kasse");
            element.rvwp_retourennummer_kasse_bereinigt = this._ErmittleWert<string>(datensatz, "rvwp_retourennummer_kasse_bereinigt");
            element.rvwp_bonnr_bereinigt = this._ErmittleWert<string>(datensatz, "rvwp_bonnr_bereinigt");
            element.rvwp_antwortart = this._ErmittleWert<byte?>(datensatz, "rvwp_antwortart");
            element.rvwp_gutscheinwert = this._ErmittleWert<decimal?>(datensatz, "rvwp_gutscheinwert");
            element.rvwp_kopfzeile = this._ErmittleWert<string>(datensatz, "rvwp_kopfzeile");
            element.rvwp_kunde_veroeffentlicht_am = this._ErmittleWert<DateTime?>(datensatz, "rvwp_kunde_veroeffentlicht_am");
            element.rvwp_key_guts = this._ErmittleWert<int?>(datensatz, "rvwp_key_guts");
            // The column name keeps its mixed case while the property is all lower case; the
            // lookup uses the column's spelling.
            element.rvwp_bemerkungkundenanschreiben = this._ErmittleWert<string>(datensatz, "rvwp_bemerkungKundenanschreiben");
            element.rvwp_retoure = this._ErmittleWert<bool>(datensatz, "rvwp_retoure");
            element.rvwp_reklamation = this._ErmittleWert<bool>(datensatz, "rvwp_reklamation");
            element.rvwp_anlageeditor = this._ErmittleWert<short>(datensatz, "rvwp_anlageeditor");
            element.rvwp_key_rvwp_ursprung = this._ErmittleWert<int?>(datensatz, "rvwp_key_rvwp_ursprung");
            // Set last, after all fields are filled, so the returned object carries status
            // Vorhanden.
            element.Status = ElementStatus.Vorhanden;

            return element;

        }

        /// <summary>
        /// erstellt IDataParameter-Array aus Element zur Speicherung
        /// </summary>
        /// <param name="element">zu speicherndest Element</param>
        /// <returns>IDataParameter-Array</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Rvwp element)
        {
            // Builds one parameter per insert column for both the full insert and the full update.
            // The narrower update statements also receive this whole list, carrying parameters
            // they do not reference. Names must match exactly, for example
            // @RvwpBemerkungKundenanschreiben takes the lower-case property
            // rvwp_bemerkungkundenanschreiben.
            return new IDataParameter[] { this.Abfragen.ErzeugeParameter("@RvwpMandant", element.rvwp_mandant),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyRvwp", element.rvwp_key_rvwp),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetourenart", element.rvwp_retourenart),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyLief", element.rvwp_key_lief),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyAgru", element.rvwp_key_agru),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyAaus", element.rvwp_key_aaus),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyKund", element.rvwp_key_kund),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyKdap", element.rvwp_key_kdap),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyFili", element.rvwp_key_fili),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyPers", element.rvwp_key_pers),
                                          this.Abfragen.ErzeugeParameter("@RvwpPosRef", element.rvwp_pos_ref),
                                          this.Abfragen.ErzeugeParameter("@RvwpMenge", element.rvwp_menge),
                                          this.Abfragen.ErzeugeParameter("@RvwpBonnr", element.rvwp_bonnr),
                                          this.Abfragen.ErzeugeParameter("@RvwpBezeichnung", element.rvwp_bezeichnung),
                                          this.Abfragen.ErzeugeParameter("@RvwpKaufdatum", element.rvwp_kaufdatum),
                                          this.Abfragen.ErzeugeParameter("@RvwpWeDatum", element.rvwp_we_datum),
                                          this.Abfragen.ErzeugeParameter("@RvwpLieferscheinnummer", element.rvwp_lieferscheinnummer),
                                          this.Abfragen.ErzeugeParameter("@RvwpRechnungsnummer", element.rvwp_rechnungsnummer),
                                          this.Abfragen.ErzeugeParameter("@RvwpGesamtbestandUebernehmen", element.rvwp_gesamtbestand_uebernehmen),
                                          this.Abfragen.ErzeugeParameter("@RvwpWeite", element.rvwp_weite),
                                          this.Abfragen.ErzeugeParameter("@RvwpErledigungsdatum", element.rvwp_erledigungsdatum),
                                          this.Abfragen.ErzeugeParameter("@RvwpKundeHatErsatz", element.rvwp_kunde_hat_ersatz),
                                          this.Abfragen.ErzeugeParameter("@RvwpBestandReduzieren", element.rvwp_bestand_reduzieren),
                                          this.Abfragen.ErzeugeParameter("@RvwpEkBrutto", element.rvwp_ek_brutto),
                                          this.Abfragen.ErzeugeParameter("@RvwpRabattProz", element.rvwp_rabatt_proz),
                                          this.Abfragen.ErzeugeParameter("@RvwpEkNetto", element.rvwp_ek_netto),
                                          this.Abfragen.ErzeugeParameter("@RvwpReparatur", element.rvwp_reparatur),
                                          this.Abfragen.ErzeugeParameter("@RvwpSonstiges1", element.rvwp_sonstiges1),
                                          this.Abfragen.ErzeugeParameter("@RvwpSonstiges2", element.rvwp_sonstiges2),
                                          this.Abfragen.ErzeugeParameter("@RvwpVkIstBrutto", element.rvwp_vk_ist_brutto),
                                          this.Abfragen.ErzeugeParameter("@RvwpStatusKunde", element.rvwp_status_kunde),
                                          this.Abfragen.ErzeugeParameter("@RvwpStatusLieferant", element.rvwp_status_lieferant),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetourennummer", element.rvwp_retourennummer),
                                          this.Abfragen.ErzeugeParameter("@RvwpRuecksendenummer", element.rvwp_ruecksendenummer),
                                          this.Abfragen.ErzeugeParameter("@RvwpAnlagedatum", element.rvwp_anlagedatum),
                                          this.Abfragen.ErzeugeParameter("@RvwpBemerkung", element.rvwp_bemerkung),
                                          this.Abfragen.ErzeugeParameter("@RvwpErsatztext", element.rvwp_ersatztext),
                                          this.Abfragen.ErzeugeParameter("@RvwpReva", element.rvwp_reva),
                                          this.Abfragen.ErzeugeParameter("@RvwpVersandkosten", element.rvwp_versandkosten),
                                          this.Abfragen.ErzeugeParameter("@RvwpVersandkostenMwstProz", element.rvwp_versandkosten_mwst_proz),
                                          this.Abfragen.ErzeugeParameter("@RvwpKostenMwstProz", element.rvwp_kosten_mwst_proz),
                                          this.Abfragen.ErzeugeParameter("@RvwpKundBenachrichtigung", element.rvwp_kund_benachrichtigung),
                                          this.Abfragen.ErzeugeParameter("@RvwpKundBenachrichtigtAm", element.rvwp_kund_benachrichtigt_am),
                                          this.Abfragen.ErzeugeParameter("@RvwpVertrauenslimit", element.rvwp_vertrauenslimit),
                                          this.Abfragen.ErzeugeParameter("@RvwpAdreAnsart", element.rvwp_adre_ansart),
                                          this.Abfragen.ErzeugeParameter("@RvwpStatus", element.rvwp_status),
                                          this.Abfragen.ErzeugeParameter("@RvwpEditor", element.rvwp_editor),
                                          this.Abfragen.ErzeugeParameter("@RvwpEditdat", element.rvwp_editdat),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetourenPosnr", element.rvwp_retouren_posnr),
                                          this.Abfragen.ErzeugeParameter("@RvwpGutschriftswert", element.rvwp_gutschriftswert),
                                          this.Abfragen.ErzeugeParameter("@RvwpAntwortDatum", element.rvwp_antwort_datum),
                                          this.Abfragen.ErzeugeParameter("@RvwpBestandGebucht", element.rvwp_bestand_gebucht),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyFiliBestand", element.rvwp_key_fili_bestand),
                                          this.Abfragen.ErzeugeParameter("@RvwpKundeInformiert", element.rvwp_kunde_informiert),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyGrund", element.rvwp_key_grund),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyWunsch", element.rvwp_key_wunsch),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyWo", element.rvwp_key_wo),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetourennummerKasse", element.rvwp_retourennummer_kasse),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetourennummerKasseBereinigt", element.rvwp_retourennummer_kasse_bereinigt),
                                          this.Abfragen.ErzeugeParameter("@RvwpBonnrBereinigt", element.rvwp_bonnr_bereinigt),
                                          this.Abfragen.ErzeugeParameter("@RvwpAntwortart", element.rvwp_antwortart),
                                          this.Abfragen.ErzeugeParameter("@RvwpGutscheinwert", element.rvwp_gutscheinwert),
                                          this.Abfragen.ErzeugeParameter("@RvwpKopfzeile", element.rvwp_kopfzeile),
                                          this.Abfragen.ErzeugeParameter("@RvwpKundeVeroeffentlichtAm", element.rvwp_kunde_veroeffentlicht_am),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyGuts", element.rvwp_key_guts),
                                          this.Abfragen.ErzeugeParameter("@RvwpBemerkungKundenanschreiben", element.rvwp_bemerkungkundenanschreiben),
                                          this.Abfragen.ErzeugeParameter("@RvwpRetoure", element.rvwp_retoure),
                                          this.Abfragen.ErzeugeParameter("@RvwpReklamation", element.rvwp_reklamation),
                                          this.Abfragen.ErzeugeParameter("@RvwpAnlageeditor", element.rvwp_anlageeditor),
                                          this.Abfragen.ErzeugeParameter("@RvwpKeyRvwpUrsprung", element.rvwp_key_rvwp_ursprung) };
        }

        /// <summary>
        /// erstellt IDataParameter-Array aus Element zur Löschung
        /// </summary>
        /// <param name="element">zu löschendes Element</param>
        /// <returns>IDataParameter-Array</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Rvwp element)
        {
            // Only the two key columns, named as in _SqlDelete and _SqlSelectEinen.
            return new[] { this.Abfragen.ErzeugeParameter("@RvwpMandant", element.rvwp_mandant),
                           this.Abfragen.ErzeugeParameter("@RvwpKeyRvwp", element.rvwp_key_rvwp) };
        }

        /// <summary>
        /// prüft das jeweilige Element und setzt die AktuelleFehlermeldung
        /// </summary>
        /// <param name="element">Element, zu prüfen</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Rvwp element)
        {
            // Replaces the whole error object with the result of a fresh RvwpPruefung, so messages
            // gathered before this check are dropped.
            this.AktuelleFehlermeldungen = new RvwpPruefung().Pruefe(element);
        }
        #endregion // Überschriebene Methoden von DatenMapper
        #endregion // Instanz-Methoden
    }
}
