namespace ElvoNex.Datenzugriff {
    using ElvoNex.Tools;
    using global::GlobaleDefinitionen;
    using System;
    using System.Collections.Concurrent;
    using System.Data;

    /// <summary>
    /// Ermöglicht die Datenbankzugriffe auf die Tabelle <b>nosl</b>.
    /// </summary>
    /// <remarks>
    /// <para>Diese Klasse wird normalerweise nicht direkt instanziiert. Bitte <see cref="DatenMapperVerzeichnis"/> verwenden.</para>
    /// </remarks>
    /// <threadsafety static="false" instance="false" />
    public class NoslMapper : DatenMapper<Nosl>, INoslMapper {
        /// <summary>
        /// Definiert die zusätzlichen SQL-Statements für diesen Mapper.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements() {
            // Same pattern as the setting mapper: only the client column is selected.
            _SqlSelectKurzliste = "SELECT nosl_mandant FROM dbo.nosl WHERE nosl_mandant = @Mandant";
        }

        /// <summary>
        /// Definiert die generierten SQL-Statements für diesen Mapper.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {
            _SqlSelectAlle      = @"SELECT * FROM dbo.nosl WHERE nosl_mandant = @Mandant";
            // An exclusion is keyed by client, article group, article variant and supplier, so the
            // same article can be excluded for several suppliers independently.
            _SqlSelectEinen     = "SELECT * FROM dbo.nosl WHERE nosl_mandant = @NoslMandant"
                                + "   AND nosl_key_agru = @NoslKeyAgru"
                                + "   AND nosl_key_aaus = @NoslKeyAaus"
                                + "   AND nosl_key_lief = @NoslKeyLief";
            _SqlDelete          = "DELETE FROM dbo.nosl WHERE nosl_mandant = @NoslMandant"
                                + "   AND nosl_key_agru = @NoslKeyAgru"
                                + "   AND nosl_key_aaus = @NoslKeyAaus"
                                + "   AND nosl_key_lief = @NoslKeyLief";
            // Only editor, edit date and the start flag can change; changing any key field means
            // deleting and inserting a new row.
            _SqlUpdate          = " UPDATE dbo.nosl"
                                + "    SET nosl_editor = @NoslEditor,"
                                + "        nosl_editdat = @NoslEditdat,"
                                + "        nosl_ohne_startvorgang = @NoslOhneStartvorgang"
                                + " WHERE nosl_mandant = @NoslMandant"
                                + "   AND nosl_key_agru = @NoslKeyAgru"
                                + "   AND nosl_key_aaus = @NoslKeyAaus"
                                + "   AND nosl_key_lief = @NoslKeyLief";
            _SqlInsert          = "INSERT dbo.nosl (nosl_mandant, nosl_key_agru, nosl_key_aaus, nosl_key_lief,"
                                + "   nosl_editor, nosl_editdat, nosl_ohne_startvorgang)"
                                + " VALUES (@NoslMandant, @NoslKeyAgru, @NoslKeyAaus, @NoslKeyLief,"
                                + "   @NoslEditor, @NoslEditdat, @NoslOhneStartvorgang)";
            // Removes all exclusions of the client for every supplier at once.
            _SqlDeleteFuerFilter= "DELETE FROM dbo.nosl WHERE nosl_mandant = @Mandant";
        }

        /// <summary>
        /// Überprüft die Werte der Schlüsselfelder eines maximal gefüllten Datenobjekts.
        /// </summary>
        /// <param name="element">Das zu untersuchende Datenobjekt.</param>
        protected override void _PruefeSchluesselFelder(Nosl element) {
            // Client and variant must be positive; article group and supplier are not checked
            // here.
            if(element.nosl_mandant <= 0 || element.nosl_key_aaus <= 0) {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Liest die Felder eines Datensatzes in ein neu erzeugtes Datenobjekt ein.
        /// </summary>
        /// <remarks>
        /// <para>Dieses Datenobjekt enthält keine logische Verarbeitungsinformation.</para>
        /// </remarks>
        /// <param name="datensatz">Der Datensatz, aus dem die Felder in das Datenobjekt eingelesen werden sollen.</param>
        /// <returns>Das Datenobjekt mit den Feldern des Datensatzes</returns>
        public override Nosl ErzeugeDatenObjektAus(IDataRecord datensatz) {
            Nosl element = new Nosl();
            // Client and variant are bytes, so both columns must stay within 0 to 255.
            element.nosl_mandant = _ErmittleWert<byte>(datensatz, "nosl_mandant");
            element.nosl_key_agru = _ErmittleWert<int>(datensatz, "nosl_key_agru");
            element.nosl_key_aaus = _ErmittleWert<byte>(datensatz, "nosl_key_aaus");
            element.nosl_key_lief = _ErmittleWert<int>(datensatz, "nosl_key_lief");
            element.nosl_editor = _ErmittleWert<Int16>(datensatz, "nosl_editor");
            element.nosl_editdat = _ErmittleWert<DateTime>(datensatz, "nosl_editdat");
            element.nosl_ohne_startvorgang = _ErmittleWert<bool>(datensatz, "nosl_ohne_startvorgang");
            // The freshly read exclusion starts as unchanged so that only later edits cause a
            // save.
            element.Status = ElementStatus.Unveraendert;
            return element;
        }

        /// <summary>
        /// Erstellt eine Parameterliste für das Speichern des Datenobjekts in die Datenbank.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gespeichert werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Nosl element) {
            // The four key parameters come first and are shared by insert, update and delete
            // statements by name.
            return new IDataParameter[] {
                Abfragen.ErzeugeParameter("@NoslMandant", element.nosl_mandant),
                Abfragen.ErzeugeParameter("@NoslKeyAgru", element.nosl_key_agru),
                Abfragen.ErzeugeParameter("@NoslKeyAaus", element.nosl_key_aaus),
                Abfragen.ErzeugeParameter("@NoslKeyLief", element.nosl_key_lief),
                Abfragen.ErzeugeParameter("@NoslEditor", element.nosl_editor),
                Abfragen.ErzeugeParameter("@NoslEditdat", element.nosl_editdat),
                Abfragen.ErzeugeParameter("@NoslOhneStartvorgang", element.nosl_ohne_startvorgang)
            };
        }

        /// <summary>
        /// Erstellt eine Parameterliste für das Löschen des Datenobjekts in der Datenbank.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gelöscht werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Nosl element) {
            return new IDataParameter[] {
                Abfragen.ErzeugeParameter("@NoslMandant", element.nosl_mandant),
                Abfragen.ErzeugeParameter("@NoslKeyAgru", element.nosl_key_agru),
                Abfragen.ErzeugeParameter("@NoslKeyAaus", element.nosl_key_aaus),
                Abfragen.ErzeugeParameter("@NoslKeyLief", element.nosl_key_lief)
            };
        }

        /// <summary>
        /// Ermittelt die auf dem Element aktuell auszuführenden Prüfungen.
        /// </summary>
        /// <param name="element">Das Element, das untersucht werden soll.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Nosl element) {
            // Validation is delegated to NoslPruefung and replaces the previous message list.
            AktuelleFehlermeldungen = new NoslPruefung().Pruefe(element);
        }
    }
}
