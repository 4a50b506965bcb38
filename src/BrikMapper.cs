/*
 * Maps rows of dbo.brik to Brik objects and back by filling the SQL statement fields and hook
 * overrides inherited from DatenMapper. Two definition methods assign the statement texts;
 * ErzeugeDatenObjektAus reads a record column by column into a new Brik, and the two parameter
 * builders bind Brik properties to the @Brik... placeholders those statements use. Statements that
 * touch one row identify it by brik_mandant plus brik_key_brik, while the list, short-list and
 * filter-delete statements use @Mandant only. HoleLetzteImportierteDatei runs the extra query
 * defined here, and validation messages come from BrikPruefung.
 */
using System;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using ServerParameter = GlobaleDefinitionen.ServerParameter;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Each statement field must be assigned before use, so the two _Definiere... overrides must
    /// run before any query is executed.
    /// </summary>
    public class BrikMapper : DatenMapper<Brik>, IBrikMapper
    {
        #region Felder

        /// <summary>
        /// Query text for HoleLetzteImportierteDatei; it stays null until
        /// _DefiniereZusaetzlicheSqlStatements has run.
        /// </summary>
        private string _SqlLetzteImportierteDatei;

        #endregion Felder

        #region MethodenimplementierungMethodenimplementierung

        /// <summary>
        /// Assigns the short-list and insert statements and the extra query that
        /// HoleLetzteImportierteDatei runs.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Returns only the client column, filtered through @Mandant rather than the
            // @BrikMandant name used by the single-row statements.
            _SqlSelectKurzliste = @"SELECT brik_mandant FROM dbo.brik WHERE brik_mandant = @Mandant";

            // brik_key_brik is absent from the 24 listed columns, so the insert never supplies a
            // key; the @BrikKeyBrik parameter in the shared list goes unused here. Column and
            // VALUES order must stay aligned one to one.
            _SqlInsert = "INSERT dbo.brik (brik_mandant, brik_dateiname, brik_importstatus, brik_anzahl_datensaetze, " +
                         "  brik_anzahl_artikel, brik_anzahl_artikel_plus_groesse, brik_bestand_menge, brik_bestand_ek_brutto_wert, " +
                         "  brik_bestand_ek_netto_wert, brik_bestand_vk_soll_wert, brik_bestand_vk_redu_wert, brik_anzahl_hersteller, " +
                         "  brik_anzahl_bilder, brik_anzahl_fehlerhafte_positionen, brik_anzahl_ohne_ek_brutto, brik_anzahl_ohne_vk_soll, " +
                         "  brik_anzahl_ohne_hersteller, brik_anzahl_ohne_groesse, brik_anzahl_ohne_wg, brik_anzahl_ohne_saison, " +
                         "  brik_anzahl_fehlerhafte_gtins, brik_editor, brik_editdat, brik_anzahl_bereits_erstellte_artikel) VALUES " +
                         "(@BrikMandant, @BrikDateiname, @BrikImportstatus, @BrikAnzahlDatensaetze, " +
                         "  @BrikAnzahlArtikel, @BrikAnzahlArtikelPlusGroesse, @BrikBestandMenge, @BrikBestandEkBruttoWert, " +
                         "  @BrikBestandEkNettoWert, @BrikBestandVkSollWert, @BrikBestandVkReduWert, @BrikAnzahlHersteller, " +
                         "  @BrikAnzahlBilder, @BrikAnzahlFehlerhaftePositionen, @BrikAnzahlOhneEkBrutto, @BrikAnzahlOhneVkSoll, " +
                         "  @BrikAnzahlOhneHersteller, @BrikAnzahlOhneGroesse, @BrikAnzahlOhneWg, @BrikAnzahlOhneSaison, " +
                         "  @BrikAnzahlFehlerhafteGtins, @BrikEditor, @BrikEditdat, @BrikAnzahlBereitsErstellteArtikel)";

            // Returns the row with the client's highest brik_key_brik if its status is not 10;
            // otherwise the result is empty.
            _SqlLetzteImportierteDatei = "SELECT * \r\n" +
                                         "FROM dbo.brik \r\n" +
                                         "WHERE brik_mandant = @Mandant\r\n" +
                                         "AND brik_importstatus <> 10\r\n" +
                                         "AND brik_key_brik = (SELECT MAX(brik_key_brik) FROM dbo.brik WHERE brik_mandant = @Mandant)";
        }

        // Kapulation des lesenden Zugriffs.
        public Brik HoleLetzteImportierteDatei(ServerParameter serverParameter)
        {
            // Only the server parameters and the statement text are passed; no parameter array is
            // built here.
            var brike = _FuehreSqlStatementAus(serverParameter, _SqlLetzteImportierteDatei);
            // The sequence is empty when the client has no rows or when its newest row has status
            // 10, so FirstOrDefault yields null in those cases.
            var letzterBrik = brike.FirstOrDefault();
            // Callers never get null: a freshly constructed Brik stands for no usable import.
            return letzterBrik ?? new Brik();
        }

        /// <summary>
        /// Assigns the select-all, select-one, delete, update and filter-delete statements; the
        /// single-row ones key on both brik_mandant and brik_key_brik.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.brik WHERE brik_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * FROM dbo.brik WHERE brik_mandant = @BrikMandant " +
                              "  AND brik_key_brik = @BrikKeyBrik";

            _SqlDelete = "DELETE FROM dbo.brik WHERE brik_mandant = @BrikMandant " +
                         "  AND brik_key_brik = @BrikKeyBrik";

            // Sets every column of the insert except brik_mandant, which only appears in the WHERE
            // together with the key.
            _SqlUpdate = " UPDATE dbo.brik " +
                         "   SET brik_dateiname = @BrikDateiname, " +
                         "       brik_importstatus = @BrikImportstatus, " +
                         "       brik_anzahl_datensaetze = @BrikAnzahlDatensaetze, " +
                         "       brik_anzahl_artikel = @BrikAnzahlArtikel, " +
                         "       brik_anzahl_artikel_plus_groesse = @BrikAnzahlArtikelPlusGroesse, " +
                         "       brik_bestand_menge = @BrikBestandMenge, " +
                         "       brik_bestand_ek_brutto_wert = @BrikBestandEkBruttoWert, " +
                         "       brik_bestand_ek_netto_wert = @BrikBestandEkNettoWert, " +
                         "       brik_bestand_vk_soll_wert = @BrikBestandVkSollWert, " +
                         "       brik_bestand_vk_redu_wert = @BrikBestandVkReduWert, " +
                         "       brik_anzahl_hersteller = @BrikAnzahlHersteller, " +
                         "       brik_anzahl_bilder = @BrikAnzahlBilder, " +
                         "       brik_anzahl_fehlerhafte_positionen = @BrikAnzahlFehlerhaftePositionen, " +
                         "       brik_anzahl_ohne_ek_brutto = @BrikAnzahlOhneEkBrutto, " +
                         "       brik_anzahl_ohne_vk_soll = @BrikAnzahlOhneVkSoll, " +
                         "       brik_anzahl_ohne_hersteller = @BrikAnzahlOhneHersteller, " +
                         "       brik_anzahl_ohne_groesse = @BrikAnzahlOhneGroesse, " +
                         "       brik_anzahl_ohne_wg = @BrikAnzahlOhneWg, " +
                         "       brik_anzahl_ohne_saison = @BrikAnzahlOhneSaison, " +
                         "       brik_anzahl_fehlerhafte_gtins = @BrikAnzahlFehlerhafteGtins, " +
                         "       brik_editor = @BrikEditor, " +
                         "       brik_editdat = @BrikEditdat, " +
                         "       brik_anzahl_bereits_erstellte_artikel = @BrikAnzahlBereitsErstellteArtikel " +
                         "WHERE brik_mandant = @BrikMandant " +
                         "  AND brik_key_brik = @BrikKeyBrik";

            // Deletes every row of the client in one statement, using the @Mandant name like
            // _SqlSelectAlle.
            _SqlDeleteFuerFilter = @"DELETE FROM dbo.brik WHERE brik_mandant = @Mandant";
        }

        /// <summary>
        /// Only the client value is checked; a brik_key_brik of 0 or less passes.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Brik element)
        {
            if (element.brik_mandant <= 0)
            {
                // The exception carries no message or parameter name.
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Reads 25 columns by name, so the record must come from a query that returns them, such
        /// as the SELECT * statements here.
        /// </summary>
        public override Brik ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var brik = new Brik();

            // Read as byte, matching the byte read of brik_importstatus below.
            brik.brik_mandant = this._ErmittleWert<byte>(datensatz, "brik_mandant");
            brik.brik_key_brik = this._ErmittleWert<int>(datensatz, "brik_key_brik");
            brik.brik_dateiname = this._ErmittleWert<string>(datensatz, "brik_dateiname");
            brik.brik_importstatus = this._ErmittleWert<byte>(datensatz, "brik_importstatus");
            brik.brik_anzahl_datensaetze = this._ErmittleWert<int>(datensatz, "brik_anzahl_datensaetze");
            brik.brik_anzahl_artikel = this._ErmittleWert<int>(datensatz, "brik_anzahl_artikel");
            brik.brik_anzahl_artikel_plus_groesse = this._ErmittleWert<int>(datensatz, "brik_anzahl_artikel_plus_groesse");
            brik.brik_bestand_menge = this._ErmittleWert<int>(datensatz, "brik_bestand_menge");
            brik.brik_bestand_ek_brutto_wert = this._ErmittleWert<decimal>(datensatz, "brik_bestand_ek_brutto_wert");
            brik.brik_bestand_ek_netto_wert = this._ErmittleWert<decimal>(datensatz, "brik_bestand_ek_netto_wert");
            brik.brik_bestand_vk_soll_wert = this._ErmittleWert<decimal>(datensatz, "brik_bestand_vk_soll_wert");
            brik.brik_bestand_vk_redu_wert = this._ErmittleWert<decimal>(datensatz, "brik_bestand_vk_redu_wert");
            brik.brik_anzahl_hersteller = this._ErmittleWert<int>(datensatz, "brik_anzahl_hersteller");
            brik.brik_anzahl_bilder = this._ErmittleWert<int>(datensatz, "brik_anzahl_bilder");
            brik.brik_anzahl_fehlerhafte_positionen = this._ErmittleWert<int>(datensatz, "brik_anzahl_fehlerhafte_positionen");
            brik.brik_anzahl_ohne_ek_brutto = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_ek_brutto");
            brik.brik_anzahl_ohne_vk_soll = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_vk_soll");
            brik.brik_anzahl_ohne_hersteller = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_hersteller");
            brik.brik_anzahl_ohne_groesse = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_groesse");
            brik.brik_anzahl_ohne_wg = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_wg");
            brik.brik_anzahl_ohne_saison = this._ErmittleWert<int>(datensatz, "brik_anzahl_ohne_saison");
            brik.brik_anzahl_fehlerhafte_gtins = this._ErmittleWert<int>(datensatz, "brik_anzahl_fehlerhafte_gtins");
            brik.brik_editor = this._ErmittleWert<int>(datensatz, "brik_editor");
            brik.brik_editdat = this._ErmittleWert<DateTime>(datensatz, "brik_editdat");
            brik.brik_anzahl_bereits_erstellte_artikel = this._ErmittleWert<int>(datensatz, "brik_anzahl_bereits_erstellte_artikel");
            // Marks the freshly loaded object as unmodified so it does not count as a pending
            // change.
            brik.Status = ElementStatus.Unveraendert;

            return brik;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Brik element)
        {
            return new IDataParameter[]
            {
                this.Abfragen.ErzeugeParameter("@BrikMandant", element.brik_mandant), 
                this.Abfragen.ErzeugeParameter("@BrikKeyBrik", element.brik_key_brik), 
                this.Abfragen.ErzeugeParameter("@BrikDateiname", element.brik_dateiname), 
                this.Abfragen.ErzeugeParameter("@BrikImportstatus", element.brik_importstatus), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlDatensaetze", element.brik_anzahl_datensaetze), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlArtikel", element.brik_anzahl_artikel), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlArtikelPlusGroesse", element.brik_anzahl_artikel_plus_groesse), 
                this.Abfragen.ErzeugeParameter("@BrikBestandMenge", element.brik_bestand_menge), 
                this.Abfragen.ErzeugeParameter("@BrikBestandEkBruttoWert", element.brik_bestand_ek_brutto_wert), 
                this.Abfragen.ErzeugeParameter("@BrikBestandEkNettoWert", element.brik_bestand_ek_netto_wert), 
                this.Abfragen.ErzeugeParameter("@BrikBestandVkSollWert", element.brik_bestand_vk_soll_wert), 
                this.Abfragen.ErzeugeParameter("@BrikBestandVkReduWert", element.brik_bestand_vk_redu_wert), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlHersteller", element.brik_anzahl_hersteller), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlBilder", element.brik_anzahl_bilder), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlFehlerhaftePositionen", element.brik_anzahl_fehlerhafte_positionen), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneEkBrutto", element.brik_anzahl_ohne_ek_brutto), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneVkSoll", element.brik_anzahl_ohne_vk_soll), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneHersteller", element.brik_anzahl_ohne_hersteller), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneGroesse", element.brik_anzahl_ohne_groesse), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneWg", element.brik_anzahl_ohne_wg), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlOhneSaison", element.brik_anzahl_ohne_saison), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlFehlerhafteGtins", element.brik_anzahl_fehlerhafte_gtins), 
                this.Abfragen.ErzeugeParameter("@BrikEditor", element.brik_editor), 
                this.Abfragen.ErzeugeParameter("@BrikEditdat", element.brik_editdat), 
                this.Abfragen.ErzeugeParameter("@BrikAnzahlBereitsErstellteArtikel", element.brik_anzahl_bereits_erstellte_artikel)
            };
        }

        /// <summary>
        /// Supplies just the two key values that the single-row delete statement references.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Brik element)
        {
            return new IDataParameter[]
            {
                this.Abfragen.ErzeugeParameter("@BrikMandant", element.brik_mandant), 
                this.Abfragen.ErzeugeParameter("@BrikKeyBrik", element.brik_key_brik)
            };
        }

        /// <summary>
        /// Replaces the previous messages with the result of a new BrikPruefung run on every call,
        /// so messages never accumulate.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Brik element)
        {
            this.AktuelleFehlermeldungen = new BrikPruefung().Pruefe(element);
        }

        #endregion MethodenimplementierungMethodenimplementierung
    }
}
