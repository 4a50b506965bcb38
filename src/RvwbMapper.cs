using GlobaleDefinitionen;
using System;
using System.Data;
using GlobaleDefinitionen.Artikelverwaltung;
using ProWinTools;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper-Klasse für die Abbildung <see cref="Rvwb"/>.
    /// </summary>
    public class RvwbMapper : DatenMapper<Rvwb>, IRvwbMapper
    {
        #region <<<<<<<<<<<<<<<<<<<<< Definiere zusätzliche (non-CRUD) Statements >>>>>>>>>>>>>>>>>>>>>

        /// <summary>
        /// Führt die Definition der zusätzlichen (non-CRUD) Statements für die Datenbankbearbeitung durch.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list reads only the client column, so every row of a client yields the
            // same value; it is filtered by the client alone.
            this._SqlSelectKurzliste = "SELECT rvwb_mandant " +
                                       "FROM dbo.rvwb " +
                                       "WHERE rvwb_mandant = @Mandant";
        }

        #endregion

        #region <<<<<<<<<<<<<<<<<<<<< Definiere automatisch generierte (CRUD) Statements >>>>>>>>>>>>>>>>>>>>>

        /// <summary>
        /// Führt die Definition der automatisch generierten (CRUD) Statements für die Datenbankbearbeitung durch.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // All records of one client are read, with no ordering, so callers must not rely on
            // the row order.
            this._SqlSelectAlle = "SELECT * " +
                                  "FROM dbo.rvwb " +
                                  "WHERE rvwb_mandant = @Mandant";
            // Exactly one record is addressed through the client and the record key together, the
            // same pair the update and delete statements use.
            this._SqlSelectEinen = "SELECT * " +
                                   "FROM rvwb " +
                                   "WHERE rvwb_mandant = @RvwbMandant " +
                                   "  AND rvwb_key_rvwb = @RvwbKeyRvwb";
            this._SqlDelete = "DELETE FROM rvwb " +
                              "WHERE rvwb_mandant = @RvwbMandant " +
                              "  AND rvwb_key_rvwb = @RvwbKeyRvwb";
            // Only the key pair rvwb_mandant and rvwb_key_rvwb identifies the row; neither is in
            // the SET list, so an update can never move a record to another client or key.
            this._SqlUpdate = " UPDATE rvwb " +
                              "   SET rvwb_retourenart = @RvwbRetourenart, " +
                              "       rvwb_retourennummer = @RvwbRetourennummer, " +
                              "       rvwb_druckdatum = @RvwbDruckdatum, " +
                              "       rvwb_druckart = @RvwbDruckart, " +
                              "       rvwb_key_lief = @RvwbKeyLief, " +
                              "       rvwb_lief_ansart = @RvwbLiefAnsart, " +
                              "       rvwb_key_absender = @RvwbKeyAbsender, " +
                              "       rvwb_absender_ansart = @RvwbAbsenderAnsart, " +
                              "       rvwb_filialweise = @RvwbFilialweise, " +
                              "       rvwb_editor = @RvwbEditor, " +
                              "       rvwb_editdat = @RvwbEditdat" +
                              " WHERE rvwb_mandant = @RvwbMandant " +
                              "  AND rvwb_key_rvwb = @RvwbKeyRvwb";
            // The column list and the VALUES list must stay in the same order, since each value is
            // matched to its column by position; both name all thirteen columns, so every field is
            // written on insert.
            this._SqlInsert = "INSERT rvwb (rvwb_mandant, rvwb_key_rvwb, rvwb_retourenart, rvwb_retourennummer,   " +
                              "rvwb_druckdatum, rvwb_druckart, rvwb_key_lief, rvwb_lief_ansart,   " +
                              "rvwb_key_absender, rvwb_absender_ansart, rvwb_filialweise, rvwb_editor,   " +
                              "rvwb_editdat) VALUES (@RvwbMandant, @RvwbKeyRvwb, @RvwbRetourenart, @RvwbRetourennummer,   " +
                              "@RvwbDruckdatum, @RvwbDruckart, @RvwbKeyLief, @RvwbLiefAnsart,   " +
                              "@RvwbKeyAbsender, @RvwbAbsenderAnsart, @RvwbFilialweise, @RvwbEditor,   " +
                              "@RvwbEditdat)";
            // This deletes every record of the client passed as @Mandant, not a single record; it
            // uses the @Mandant name like the list selects, not the @RvwbMandant name of the
            // single-record statements.
            this._SqlDeleteFuerFilter = "DELETE FROM rvwb " +
                                        "WHERE rvwb_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft, ob die übergebene Instanz des zu speichernden Datenobjekts die von der implementierenden Klasse geforderten
        /// Schlüsselfelder enthält.
        /// </summary>
        /// <param name="element">Datenobjekt, das die Schlüsselfelder für die Datenbankbearbeitung enthalten muss.</param>
        protected override void _PruefeSchluesselFelder(Rvwb element)
        {
            // Only the client number is checked; rvwb_key_rvwb is not, so a key of zero passes
            // this check. A client of zero or less raises ArgumentException without a message.
            if (element.rvwb_mandant <= 0)
                throw new ArgumentException();
        }


        /// <summary>
        /// Erstellt eine Instanz des Datenobjektes und belädt ihn mit den per <paramref name="datensatz"/> mitgegebenen Daten.
        /// </summary>
        /// <param name="datensatz">Enthält die Daten für das zu erstellende Objekt.</param>
        /// <returns>Instanz des erstellten Objektes</returns>
        public override Rvwb ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var result = new Rvwb();
            // The generic type of each read must match the C# type of the target field; the client
            // is read as a byte, so a client number above 255 would not fit.
            result.rvwb_mandant = this._ErmittleWert<byte>(datensatz, "rvwb_mandant");
            result.rvwb_key_rvwb = this._ErmittleWert<int>(datensatz, "rvwb_key_rvwb");
            result.rvwb_retourenart = this._ErmittleWert<short>(datensatz, "rvwb_retourenart");
            result.rvwb_retourennummer = this._ErmittleWert<string>(datensatz, "rvwb_retourennummer");
            result.rvwb_druckdatum = this._ErmittleWert<DateTime>(datensatz, "rvwb_druckdatum");
            result.rvwb_druckart = this._ErmittleWert<byte>(datensatz, "rvwb_druckart");
            result.rvwb_key_lief = this._ErmittleWert<int>(datensatz, "rvwb_key_lief");
            result.rvwb_lief_ansart = this._ErmittleWert<short>(datensatz, "rvwb_lief_ansart");
            result.rvwb_key_absender = this._ErmittleWert<int>(datensatz, "rvwb_key_absender");
            result.rvwb_absender_ansart = this._ErmittleWert<short>(datensatz, "rvwb_absender_ansart");
            result.rvwb_filialweise = this._ErmittleWert<bool>(datensatz, "rvwb_filialweise");
            result.rvwb_editor = this._ErmittleWert<int>(datensatz, "rvwb_editor");
            result.rvwb_editdat = this._ErmittleWert<DateTime>(datensatz, "rvwb_editdat");
            // A freshly loaded object is marked Normal, so it does not count as changed until a
            // field is edited.
            result.Status = ElementStatus.Normal;

            return result;
        }
        /// <summary>
        /// Stellt die Liste der für die Speicherung (INSERT / UPDATE) benötigten Parameter zusammen.
        /// </summary>
        /// <param name="element">Änderungsobjekt</param>
        /// <returns>Liste der Parameter oder NULL.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Rvwb element)
        {
            // The parameter names must match the placeholders in both the INSERT and the UPDATE
            // text; one array serves both statements, so a field added to only one statement still
            // needs its parameter here.
            return new[] {
                this.Abfragen.ErzeugeParameter("@RvwbMandant", element.rvwb_mandant),
                this.Abfragen.ErzeugeParameter("@RvwbKeyRvwb", element.rvwb_key_rvwb),
                this.Abfragen.ErzeugeParameter("@RvwbRetourenart", element.rvwb_retourenart),
                this.Abfragen.ErzeugeParameter("@RvwbRetourennummer", element.rvwb_retourennummer),
                this.Abfragen.ErzeugeParameter("@RvwbDruckdatum", element.rvwb_druckdatum),
                this.Abfragen.ErzeugeParameter("@RvwbDruckart", element.rvwb_druckart),
                this.Abfragen.ErzeugeParameter("@RvwbKeyLief", element.rvwb_key_lief),
                this.Abfragen.ErzeugeParameter("@RvwbLiefAnsart", element.rvwb_lief_ansart),
                this.Abfragen.ErzeugeParameter("@RvwbKeyAbsender", element.rvwb_key_absender),
                this.Abfragen.ErzeugeParameter("@RvwbAbsenderAnsart", element.rvwb_absender_ansart),
                this.Abfragen.ErzeugeParameter("@RvwbFilialweise", element.rvwb_filialweise),
                this.Abfragen.ErzeugeParameter("@RvwbEditor", element.rvwb_editor),
                this.Abfragen.ErzeugeParameter("@RvwbEditdat", element.rvwb_editdat) };
        }
        /// <summary>
        /// Stellt die Liste der für die Löschung benötigten Parameter zusammen.
        /// </summary>
        /// <param name="element">Lösch-Objekt</param>
        /// <returns>Liste der Parameter oder NULL.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Rvwb element)
        {
            // Deleting one record needs only the two key values; their names must match the
            // placeholders of the delete and single-record select statements.
            return new[] {
                this.Abfragen.ErzeugeParameter("@RvwbMandant", element.rvwb_mandant),
                this.Abfragen.ErzeugeParameter("@RvwbKeyRvwb", element.rvwb_key_rvwb) };
        }

        #endregion

        #region <<<<<<<<<<<<<<<<<<<<< Weitere Methoden >>>>>>>>>>>>>>>>>>>>>

        /// <summary>
        /// Setzt nach einer Durchführung einer CUD-Operation die im Datenobjekt <see cref="AbbildungBasis.AktuelleFehlermeldungen"/>
        /// auf den Stand der im <paramref name="element"/> vorhandenen Inhalte.
        /// </summary>
        /// <param name="element">Datenobjekt.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Rvwb element)
        {
            // The messages are rebuilt from a fresh check of the element after each insert, update
            // or delete, replacing any earlier messages rather than adding to them.
            this.AktuelleFehlermeldungen = new RvwbPruefung().Pruefe(element);
        }
        #endregion
    }
}
