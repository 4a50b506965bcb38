/*
 * Reads and writes rows of the SQL Server table dbo.mpak for one client (Mandant), turning each
 * row into a Mpak object and each Mpak back into parameters. The SQL texts are set in two override
 * hooks and kept in fields, which the inherited DatenMapper members and this class's query methods
 * then run. The list queries start from one header template. Its placeholder is filled with an
 * extra date condition, and its TOP 500 limit is removed for most of them. Deleting marks a row
 * with a deletion date and editor instead of removing it, and the header queries skip such rows.
 * New numbers come from the highest existing number plus one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    using GlobaleDefinitionen = global::GlobaleDefinitionen;
	/// <summary>
	///     Dient zum Zugriff auf die Tabelle <see cref="GlobaleDefinitionen.Mpak">Mpak</see>.
	///     <para>Die Struktur ist in SQL Server in der Tabelle mpak angelegt.</para>
	/// </summary>
	/// <include file='Doc/ModulStruktur.xml' path='FENNEBEX/ModulAufbau'/>
	/// <include file='Doc/ElvoNex.DatenzugriffArtikelverwaltung.xml' path='FENNEBEX/Datenzugriff/Dateiaufbau'/>
	public class MpakMapper : DatenMapper<GlobaleDefinitionen.Mpak>, IMpakMapper
	{
		#region felder

		/// <summary>Die SQL-Abfrage für die lfd. Nr.</summary>
		private string _SqlSelectNeueLfdNr;

		/// <summary>Die SQL-Abfrage für die Kopfdaten.</summary>
		private string _SqlSelectKopfdaten;

		#endregion felder

		#region methoden

        /// <summary>
        /// Definiert die weiteren Sql-Statements der Klasse und stellt sie in den entsprechenden Private-Membern bereit.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Selects only the client column, and only for rows of the client in @Mandant.
            // Soft-deleted rows are not filtered out here.
            _SqlSelectKurzliste = "SELECT mpak_mandant FROM dbo.mpak WHERE mpak_mandant = @Mandant";
            // This is the header template. It leaves out rows that have a deletion date or a
            // deletion editor. Before running, <<PlatzhalterWhere>> must be replaced, either by an
            // empty string or by a condition starting with AND. The TOP 500 is removed by matching
            // the exact text " TOP 500", so its spacing must stay unchanged for those Replace
            // calls to match.
            _SqlSelectKopfdaten = @"
SELECT TOP 500 *
  FROM dbo.mpak 
 WHERE mpak_mandant = @Mandant 
   AND mpak_deldat IS NULL
   AND mpak_deleditor IS NULL
<<PlatzhalterWhere>>
";
            // Computes the next number per client. If the highest mpak_nummer is 41, the result is
            // 42. If there are no rows, MAX is NULL, ISNULL turns it into 0 and the result is 1.
            // Deleted rows count as well, since there is no deletion filter. The number is only
            // read here, not stored.
            _SqlSelectNeueLfdNr = @"
SELECT ISNULL(MAX(mpak_nummer), 0) + 1 AS 'mpak_nummer'
  FROM dbo.mpak
 WHERE mpak_mandant  = @Mandant
";
        }

        /// <summary>
        /// Gibt alle MPAK's.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <returns>Alle MPAK's.</returns>
        public ObservableCollection<Mpak> HoleAlleAktionen(ServerParameter serverParameter)
        {
            // The placeholder is emptied and " TOP 500" is removed, so "SELECT TOP 500 *" becomes
            // "SELECT *". Every non-deleted row of the client is returned, highest number first.
            return _FuehreSqlStatementAus(serverParameter, _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", string.Empty).Replace(" TOP 500", string.Empty) +
                                                           " ORDER BY mpak_nummer DESC");
        }

        /// <summary>
        /// Gibt alle MPAK's die nicht abgelaufen sind.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <returns>Alle Aktions-Preise, die nicht abgelaufen sind.</returns>
        public ObservableCollection<Mpak> HoleAlleNichtAbgelaufendenAktionen(ServerParameter serverParameter)
        {
            // An action counts as still running if it has no end date, or an end date not before
            // the server's current date and time. GETDATE includes the time, so an end date of
            // today at midnight is already treated as expired later that day.
            return _FuehreSqlStatementAus(serverParameter, _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", " AND (mpak_bis IS NULL OR mpak_bis >= GETDATE())").Replace(" TOP 500", string.Empty) +
                                                          " ORDER BY mpak_nummer DESC");
        }

        /// <summary>
        /// Gibt alle MPAK's die abgelaufen sind.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <returns>Alle Aktions-Preise, die abgelaufen sind.</returns>
        public ObservableCollection<Mpak> HoleAlleAbgelaufendenAktionen(ServerParameter serverParameter)
        {
            // An action counts as expired if an end date exists and lies before now; for
            // non-deleted rows this is the complement of the previous query. Here the ORDER BY
            // sits inside the placeholder text and TOP 500 stays. So at most 500 rows come back,
            // those with the highest numbers, because SQL Server applies TOP after ORDER BY.
            return _FuehreSqlStatementAus(serverParameter, _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", " AND mpak_bis IS NOT NULL AND mpak_bis < GETDATE() ORDER BY mpak_nummer DESC")
                );
        }

        /// <summary>
        /// Gibt den Kopfdatensatz für eine bestimmte MPAK.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <param name="keyMpak">Die <c>KeyMpak</c>.</param>
        /// <returns>Die MPAK oder null ...</returns>
        public Mpak HoleKopfFuer(ServerParameter serverParameter, int keyMpak)
        {
            // The template, without TOP and without an extra condition, is passed to the inherited
            // _HoleAlleFuerFilter together with a single key filter. The template keeps its
            // deletion conditions, so a soft-deleted key yields an empty collection.
            ObservableCollection<Mpak> akts = _HoleAlleFuerFilter(serverParameter, _ErzeugeFilterkriterienFuer(keyMpak), _SqlSelectKopfdaten.Replace("<<PlatzhalterWhere>>", string.Empty).Replace(" TOP 500", string.Empty)); 
            // FirstOrDefault gives null when no row matched, so callers must handle a null result.
            return akts.FirstOrDefault();
        }

        /// <summary>
        /// Erzeugt die Filterkriterien für MPAK Kopfdaten für einen bestimmten Datensatz .
        /// </summary>
        /// <param name="keyMpak">Die  <c>KeyMpak</c>.</param>
        /// <returns>Die Filterkriterien.</returns>
        private static List<Filterkriterium> _ErzeugeFilterkriterienFuer(int keyMpak)
        {
            // Builds one criterion: exact equality on mpak_key_mpak with the given key. The column
            // name is passed as text, so it has to match the table column.
            return new List<Filterkriterium>
                          {
                              new Filterkriterium {Filtertyp = Filtertyp.Exakt, Operator = Operator.Gleich, Tabellenfeld = "mpak_key_mpak", Wert = keyMpak},
                          };
        }

        /// <summary>
        /// Erzeugt die Parameterliste zum Löschen von Daten.
        /// </summary>
        /// <param name="element">Das <see cref="GlobaleDefinitionen.Mpak">Abbild</see>, aus dem die Parameter erstellt werden.</param>
        /// <returns>Array von <see cref="System.Data.IDataParameter">IDataParameters</see>.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(GlobaleDefinitionen.Mpak element)
        {
            // These three names are exactly the parameters the UPDATE in Loesche uses.
            // @MpakDeleditor is written both as deletion editor and as last editor, so
            // mpak_deleditor must be set on the element before deleting.
            return new[]
                       {
                           Abfragen.ErzeugeParameter("@MpakMandant", element.mpak_mandant),
                           Abfragen.ErzeugeParameter("@MpakKeyMpak", element.mpak_key_mpak),
                           Abfragen.ErzeugeParameter("@MpakDeleditor", element.mpak_deleditor),
                       };
        }

        /// <summary>
        ///     Löscht den übergebenen Datensatz.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter mit dem Schlüssel für die Datenbank.</param>
        /// <param name="element">Das zu löschende <see cref="GlobaleDefinitionen.Mpak">Abbild</see>.</param>
        public override void Loesche(ServerParameter serverParameter, GlobaleDefinitionen.Mpak element)
        {
            // Assigned on every call, before base.Loesche runs. This way _SqlDelete holds this
            // soft delete rather than the DELETE set in _DefiniereGenerierteSqlStatements. The row
            // stays in the table, with its deletion and edit dates set to the server time.
            // Afterwards the header queries and _SqlSelectAlle no longer return it, but
            // _SqlSelectEinen still does.
            _SqlDelete = @"
UPDATE dbo.mpak 
   SET mpak_deldat = GETDATE(), mpak_deleditor = @MpakDeleditor, mpak_editdat = GETDATE(), mpak_editor = @MpakDeleditor
 WHERE mpak_mandant = @MpakMandant
   AND mpak_key_mpak = @MpakKeyMpak
";
            base.Loesche(serverParameter, element);
        }

        /// <summary>
        /// Ermittelt die nächste laufenden Nummer.
        /// </summary>
        /// <param name="serverParameter">Die Serverparameter.</param>
        /// <returns>Die nächste laufende Nummer.</returns>
        public int ErmittleNaechsteLaufendeNummer(ServerParameter serverParameter)
        {
            int mpakNr;
            try
            {
                // Only the client is needed as a parameter, and the statement is plain text, hence
                // CommandType.Text below.
                IDataParameter[] parameterKopf =
                {
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
                };

                object objMpakNr = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlSelectNeueLfdNr, parameterKopf, CommandType.Text);

                // The result is converted through its text form: an int 42 gives "42", and
                // TryParse yields 42. Any text that is not an integer throws here, and the catch
                // below turns that into the general error.
                if (!int.TryParse(objMpakNr.ToString(), out mpakNr))
                {
                    throw new Exception("Fehler beim Wandeln des Abfrageergebnis: " + objMpakNr);
                }
            }
            catch (Exception ex)
            {
                // Handles any failure: the database call, a null result whose ToString throws, or
                // the conversion. The failure is first logged with the user id, then replaced by
                // an InvalidDataException with a fixed message. The original exception is not
                // attached, so the details exist only in the log.
                LogSchreiber.SchreibeException(ex, serverParameter.UserId, "IPOS");
                throw new InvalidDataException("MarkzplatzPreise: LfdNr - konnte nicht ermittelt werden!");
            }
            // Reached only after a successful TryParse, so mpakNr is always assigned at this
            // point.
            return mpakNr;
        }

		/// <summary>
		///     Stellt die generierten Sql-Statements in den entsprechenden Feldern bereit.
		/// </summary>
		protected override void _DefiniereGenerierteSqlStatements()
		{
			// Returns all rows of the client that have no deletion date. Unlike the header
			// template, it does not check mpak_deleditor.
			_SqlSelectAlle = @"SELECT * FROM dbo.mpak WHERE mpak_mandant = @Mandant AND mpak_deldat IS NULL";
			// Finds a single row by client and key. There is no deletion filter, so soft-deleted
			// rows are found too.
			_SqlSelectEinen = @"SELECT * FROM dbo.mpak
 WHERE mpak_mandant = @MpakMandant
   AND mpak_key_mpak = @MpakKeyMpak";
			// A hard delete by client and key. Loesche overwrites this field with its soft-delete
			// UPDATE before calling the base deletion.
			_SqlDelete = @"DELETE FROM dbo.mpak
 WHERE mpak_mandant = @MpakMandant
   AND mpak_key_mpak = @MpakKeyMpak";
			// Writes every non-key column. Client and key appear only in the WHERE clause, so an
			// update cannot change them. Every parameter name here must exist in
			// _ErstelleParameterListeFuerSpeicherung.
			_SqlUpdate = @" UPDATE dbo.mpak
    SET mpak_nummer = @MpakNummer,
        mpak_status = @MpakStatus,
        mpak_bez = @MpakBez,
        mpak_von = @MpakVon,
        mpak_bis = @MpakBis,
        mpak_memo = @MpakMemo,
        mpak_filter = @MpakFilter,
        mpak_vk_aenderung = @MpakVkAenderung,
        mpak_ohne_bestand_laden = @MpakOhneBestandLaden,
        mpak_anlagedatum = @MpakAnlagedatum,
        mpak_uebernahmedatum = @MpakUebernahmedatum,
        mpak_alle_umsaetze_anzeigen = @MpakAlleUmsaetzeAnzeigen,
        mpak_alle_marktplaetze_anzeigen = @MpakAlleMarktplaetzeAnzeigen,
        mpak_aq_von = @MpakAqVon,
        mpak_aq_bis = @MpakAqBis,
        mpak_profitability_von = @MpakProfitabilityVon,
        mpak_profitability_bis = @MpakProfitabilityBis,
        mpak_retourenquote_von = @MpakRetourenquoteVon,
        mpak_retourenquote_bis = @MpakRetourenquoteBis,
        mpak_nos = @MpakNos,
        mpak_aktive_artikel_in_mapl = @MpakAktiveArtikelInMapl,
        mpak_vk_akt_von = @MpakVkAktVon,
        mpak_vk_akt_bis = @MpakVkAktBis,
        mpak_maxbestand = @MpakMaxbestand,
        mpak_editor = @MpakEditor,
        mpak_editdat = @MpakEditdat,
        mpak_deldat = @MpakDeldat,
        mpak_deleditor = @MpakDeleditor,
        mpak_sortierung = @MpakSortierung,
        mpak_ek_netto_aenderung_groesser = @MpakEkNettoAenderungGroesser,
        mpak_vk_soll_aenderung_groesser = @MpakVkSollAenderungGroesser,
        mpak_ek_netto_aenderung_seit = @MpakEkNettoAenderungSeit,
        mpak_vk_soll_aenderung_seit = @MpakVkSollAenderungSeit,
        mpak_zeitraum_von = @MpakZeitraumVon,
        mpak_zeitraum_bis = @MpakZeitraumBis,
        mpak_uebernahme_von = @MpakUebernahmeVon,
        mpak_uebernahme_bis = @MpakUebernahmeBis
 WHERE mpak_mandant = @MpakMandant
   AND mpak_key_mpak = @MpakKeyMpak";
			// The key mpak_key_mpak is inserted from the element's own value, so it must be set
			// before saving. The statement lists 39 columns and 39 values in matching order.
			_SqlInsert = @"INSERT dbo.mpak (mpak_mandant, mpak_key_mpak, mpak_nummer, mpak_status,
  mpak_bez, mpak_von, mpak_bis, mpak_memo,
  mpak_filter, mpak_vk_aenderung, mpak_ohne_bestand_laden, mpak_anlagedatum,
  mpak_uebernahmedatum, mpak_alle_umsaetze_anzeigen, mpak_alle_marktplaetze_anzeigen, mpak_aq_von,
  mpak_aq_bis, mpak_profitability_von, mpak_profitability_bis, mpak_retourenquote_von,
  mpak_retourenquote_bis, mpak_nos, mpak_aktive_artikel_in_mapl, mpak_vk_akt_von,
  mpak_vk_akt_bis, mpak_maxbestand, mpak_editor, mpak_editdat,
  mpak_deldat, mpak_deleditor, mpak_sortierung, mpak_ek_netto_aenderung_groesser,
  mpak_vk_soll_aenderung_groesser, mpak_ek_netto_aenderung_seit, mpak_vk_soll_aenderung_seit, mpak_zeitraum_von,
  mpak_zeitraum_bis, mpak_uebernahme_von, mpak_uebernahme_bis)
 VALUES (@MpakMandant, @MpakKeyMpak, @MpakNummer, @MpakStatus,
  @MpakBez, @MpakVon, @MpakBis, @MpakMemo,
  @MpakFilter, @MpakVkAenderung, @MpakOhneBestandLaden, @MpakAnlagedatum,
  @MpakUebernahmedatum, @MpakAlleUmsaetzeAnzeigen, @MpakAlleMarktplaetzeAnzeigen, @MpakAqVon,
  @MpakAqBis, @MpakProfitabilityVon, @MpakProfitabilityBis, @MpakRetourenquoteVon,
  @MpakRetourenquoteBis, @MpakNos, @MpakAktiveArtikelInMapl, @MpakVkAktVon,
  @MpakVkAktBis, @MpakMaxbestand, @MpakEditor, @MpakEditdat,
  @MpakDeldat, @MpakDeleditor, @MpakSortierung, @MpakEkNettoAenderungGroesser,
  @MpakVkSollAenderungGroesser, @MpakEkNettoAenderungSeit, @MpakVkSollAenderungSeit, @MpakZeitraumVon,
  @MpakZeitraumBis, @MpakUebernahmeVon, @MpakUebernahmeBis)";
			// Permanently removes all rows of the client that have no deletion date. Soft-deleted
			// rows stay in the table.
			_SqlDeleteFuerFilter = @"DELETE FROM dbo.mpak WHERE mpak_mandant = @Mandant AND mpak_deldat IS NULL";
		}

		/// <summary>
		///     Prüft ob der Wert der Schlüsselfelder gültig ist.
		/// </summary>
		/// <param name="element">Das zu prüfende <see cref="GlobaleDefinitionen.Mpak">Abbild</see>.</param>
		protected override void _PruefeSchluesselFelder(GlobaleDefinitionen.Mpak element)
		{
            // Only the client is checked: a value of zero or less rejects the element with a
            // message-less ArgumentException. The key is not checked at all.
            if (element.mpak_mandant <= 0) throw new ArgumentException();
                   }

		/// <summary>
		///     erzeugt ein Datenobjekt aus einem bestimmten <see cref="System.Data.IDataRecord">Datensatz</see>.
		/// </summary>
		/// <param name="datensatz">Der <see cref="System.Data.IDataRecord">Datensatz</see>.</param>
		/// <returns>Das neue <see cref="GlobaleDefinitionen.Mpak">Abbild</see>.</returns>
		public override GlobaleDefinitionen.Mpak ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			GlobaleDefinitionen.Mpak neuesAbbild = new GlobaleDefinitionen.Mpak();
			// Each type argument sets the CLR type read from the column and must match the type of
			// the Mpak property. Nullable types (DateTime?, decimal?, byte?, short?) are used for
			// columns that may be NULL. One example is mpak_bis, which the expiry queries treat as
			// open-ended when NULL.
			neuesAbbild.mpak_mandant = _ErmittleWert<byte>(datensatz, "mpak_mandant");
			neuesAbbild.mpak_key_mpak = _ErmittleWert<int>(datensatz, "mpak_key_mpak");
			neuesAbbild.mpak_nummer = _ErmittleWert<int>(datensatz, "mpak_nummer");
			neuesAbbild.mpak_status = _ErmittleWert<byte>(datensatz, "mpak_status");
			neuesAbbild.mpak_bez = _ErmittleWert<string>(datensatz, "mpak_bez");
			neuesAbbild.mpak_von = _ErmittleWert<DateTime>(datensatz, "mpak_von");
			neuesAbbild.mpak_bis = _ErmittleWert<DateTime?>(datensatz, "mpak_bis");
			neuesAbbild.mpak_memo = _ErmittleWert<string>(datensatz, "mpak_memo");
			neuesAbbild.mpak_filter = _ErmittleWert<string>(datensatz, "mpak_filter");
			neuesAbbild.mpak_vk_aenderung = _ErmittleWert<byte>(datensatz, "mpak_vk_aenderung");
			neuesAbbild.mpak_ohne_bestand_laden = _ErmittleWert<bool>(datensatz, "mpak_ohne_bestand_laden");
			neuesAbbild.mpak_anlagedatum = _ErmittleWert<DateTime?>(datensatz, "mpak_anlagedatum");
			neuesAbbild.mpak_uebernahmedatum = _ErmittleWert<DateTime?>(datensatz, "mpak_uebernahmedatum");
			neuesAbbild.mpak_alle_umsaetze_anzeigen = _ErmittleWert<bool>(datensatz, "mpak_alle_umsaetze_anzeigen");
			neuesAbbild.mpak_alle_marktplaetze_anzeigen = _ErmittleWert<bool>(datensatz, "mpak_alle_marktplaetze_anzeigen");
			neuesAbbild.mpak_aq_von = _ErmittleWert<decimal?>(datensatz, "mpak_aq_von");
			neuesAbbild.mpak_aq_bis = _ErmittleWert<decimal?>(datensatz, "mpak_aq_bis");
			neuesAbbild.mpak_profitability_von = _ErmittleWert<decimal?>(datensatz, "mpak_profitability_von");
			neuesAbbild.mpak_profitability_bis = _ErmittleWert<decimal?>(datensatz, "mpak_profitability_bis");
			neuesAbbild.mpak_retourenquote_von = _ErmittleWert<decimal?>(datensatz, "mpak_retourenquote_von");
			neuesAbbild.mpak_retourenquote_bis = _ErmittleWert<decimal?>(datensatz, "mpak_retourenquote_bis");
			neuesAbbild.mpak_nos = _ErmittleWert<byte?>(datensatz, "mpak_nos");
			neuesAbbild.mpak_aktive_artikel_in_mapl = _ErmittleWert<bool>(datensatz, "mpak_aktive_artikel_in_mapl");
			neuesAbbild.mpak_vk_akt_von = _ErmittleWert<decimal?>(datensatz, "mpak_vk_akt_von");
			neuesAbbild.mpak_vk_akt_bis = _ErmittleWert<decimal?>(datensatz, "mpak_vk_akt_bis");
			neuesAbbild.mpak_maxbestand = _ErmittleWert<int>(datensatz, "mpak_maxbestand");
			neuesAbbild.mpak_editor = _ErmittleWert<short>(datensatz, "mpak_editor");
			neuesAbbild.mpak_editdat = _ErmittleWert<DateTime>(datensatz, "mpak_editdat");
			neuesAbbild.mpak_deldat = _ErmittleWert<DateTime?>(datensatz, "mpak_deldat");
			// Stays null for active rows and is filled only once Loesche has soft-deleted the row.
			neuesAbbild.mpak_deleditor = _ErmittleWert<short?>(datensatz, "mpak_deleditor");
			neuesAbbild.mpak_sortierung = _ErmittleWert<string>(datensatz, "mpak_sortierung");
			neuesAbbild.mpak_ek_netto_aenderung_groesser = _ErmittleWert<decimal?>(datensatz, "mpak_ek_netto_aenderung_groesser");
			neuesAbbild.mpak_vk_soll_aenderung_groesser = _ErmittleWert<decimal?>(datensatz, "mpak_vk_soll_aenderung_groesser");
			neuesAbbild.mpak_ek_netto_aenderung_seit = _ErmittleWert<DateTime?>(datensatz, "mpak_ek_netto_aenderung_seit");
			neuesAbbild.mpak_vk_soll_aenderung_seit = _ErmittleWert<DateTime?>(datensatz, "mpak_vk_soll_aenderung_seit");
			neuesAbbild.mpak_zeitraum_von = _ErmittleWert<DateTime?>(datensatz, "mpak_zeitraum_von");
			neuesAbbild.mpak_zeitraum_bis = _ErmittleWert<DateTime?>(datensatz, "mpak_zeitraum_bis");
			neuesAbbild.mpak_uebernahme_von = _ErmittleWert<DateTime?>(datensatz, "mpak_uebernahme_von");
			neuesAbbild.mpak_uebernahme_bis = _ErmittleWert<DateTime?>(datensatz, "mpak_uebernahme_bis");
			// Marked as Original so that a freshly loaded object counts as unchanged from the
			// database.
			neuesAbbild.Status = ElementStatus.Original;
			return neuesAbbild;
		}

		/// <summary>
		///     Erzeugt die Parameterliste zum Speichern von Daten.
		/// </summary>
		/// <param name="element">Das <see cref="GlobaleDefinitionen.Mpak">Abbild</see>, aus dem die Parameter erstellt werden.</param>
		/// <returns>Array von <see cref="System.Data.IDataParameter">IDataParameters</see>.</returns>
		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(GlobaleDefinitionen.Mpak element)
		{
			// One array serves both _SqlInsert and _SqlUpdate, and it holds each of their 39
			// parameter names once. A new column needs a parameter here, a column in both
			// statements, and a line in ErzeugeDatenObjektAus.
			return new[] {
                      Abfragen.ErzeugeParameter("@MpakMandant", element.mpak_mandant),
                      Abfragen.ErzeugeParameter("@MpakKeyMpak", element.mpak_key_mpak),
                      Abfragen.ErzeugeParameter("@MpakNummer", element.mpak_nummer),
                      Abfragen.ErzeugeParameter("@MpakStatus", element.mpak_status),
                      Abfragen.ErzeugeParameter("@MpakBez", element.mpak_bez),
                      Abfragen.ErzeugeParameter("@MpakVon", element.mpak_von),
                      Abfragen.ErzeugeParameter("@MpakBis", element.mpak_bis),
                      Abfragen.ErzeugeParameter("@MpakMemo", element.mpak_memo),
                      Abfragen.ErzeugeParameter("@MpakFilter", element.mpak_filter),
                      Abfragen.ErzeugeParameter("@MpakVkAenderung", element.mpak_vk_aenderung),
                      Abfragen.ErzeugeParameter("@MpakOhneBestandLaden", element.mpak_ohne_bestand_laden),
                      Abfragen.ErzeugeParameter("@MpakAnlagedatum", element.mpak_anlagedatum),
                      Abfragen.ErzeugeParameter("@MpakUebernahmedatum", element.mpak_uebernahmedatum),
                      Abfragen.ErzeugeParameter("@MpakAlleUmsaetzeAnzeigen", element.mpak_alle_umsaetze_anzeigen),
                      Abfragen.ErzeugeParameter("@MpakAlleMarktplaetzeAnzeigen", element.mpak_alle_marktplaetze_anzeigen),
                      Abfragen.ErzeugeParameter("@MpakAqVon", element.mpak_aq_von),
                      Abfragen.ErzeugeParameter("@MpakAqBis", element.mpak_aq_bis),
                      Abfragen.ErzeugeParameter("@MpakProfitabilityVon", element.mpak_profitability_von),
                      Abfragen.ErzeugeParameter("@MpakProfitabilityBis", element.mpak_profitability_bis),
                      Abfragen.ErzeugeParameter("@MpakRetourenquoteVon", element.mpak_retourenquote_von),
                      Abfragen.ErzeugeParameter("@MpakRetourenquoteBis", element.mpak_retourenquote_bis),
                      Abfragen.ErzeugeParameter("@MpakNos", element.mpak_nos),
                      Abfragen.ErzeugeParameter("@MpakAktiveArtikelInMapl", element.mpak_aktive_artikel_in_mapl),
                      Abfragen.ErzeugeParameter("@MpakVkAktVon", element.mpak_vk_akt_von),
                      Abfragen.ErzeugeParameter("@MpakVkAktBis", element.mpak_vk_akt_bis),
                      Abfragen.ErzeugeParameter("@MpakMaxbestand", element.mpak_maxbestand),
                      Abfragen.ErzeugeParameter("@MpakEditor", element.mpak_editor),
                      Abfragen.ErzeugeParameter("@MpakEditdat", element.mpak_editdat),
                      Abfragen.ErzeugeParameter("@MpakDeldat", element.mpak_deldat),
                      Abfragen.ErzeugeParameter("@MpakDeleditor", element.mpak_deleditor),
                      Abfragen.ErzeugeParameter("@MpakSortierung", element.mpak_sortierung),
                      Abfragen.ErzeugeParameter("@MpakEkNettoAenderungGroesser", element.mpak_ek_netto_aenderung_groesser),
                      Abfragen.ErzeugeParameter("@MpakVkSollAenderungGroesser", element.mpak_vk_soll_aenderung_groesser),
                      Abfragen.ErzeugeParameter("@MpakEkNettoAenderungSeit", element.mpak_ek_netto_aenderung_seit),
                      Abfragen.ErzeugeParameter("@MpakVkSollAenderungSeit", element.mpak_vk_soll_aenderung_seit),
                      Abfragen.ErzeugeParameter("@MpakZeitraumVon", element.mpak_zeitraum_von),
                      Abfragen.ErzeugeParameter("@MpakZeitraumBis", element.mpak_zeitraum_bis),
                      Abfragen.ErzeugeParameter("@MpakUebernahmeVon", element.mpak_uebernahme_von),
                      Abfragen.ErzeugeParameter("@MpakUebernahmeBis", element.mpak_uebernahme_bis)
                  };
		}

		/// <summary>
		///     erzeugt eine Liste mit Fehlermeldungen im <see cref="ElvoNex.DatenMapper">Datenmapper</see> für ein bestimmtes Datenobjekt.
		/// </summary>
		/// <param name="element">Das <see cref="GlobaleDefinitionen.Mpak">Abbild</see>.</param>
		protected override void _SetzeAktuelleFehlermeldungenFuer(GlobaleDefinitionen.Mpak element)
		{
			// A new MpakPruefung checks the element on each call. Its result replaces the previous
			// messages rather than adding to them.
			this.AktuelleFehlermeldungen = new MpakPruefung().Pruefe(element);
		}

		#endregion methoden
	}
}
