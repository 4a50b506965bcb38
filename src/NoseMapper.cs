/*
 * Reads and writes rows of dbo.nose, each row keyed by Mandant and supplier key, and turns them
 * into Nose objects and back. The two _Definiere methods fill the inherited SQL text fields. The
 * base DatenMapper<Nose> then runs those statements, builds objects with ErzeugeDatenObjektAus and
 * lets _AktualisiereDatenobjektAus add the supplier and branch names from the joined query. The
 * two parameter builders supply values for the @names used in the update, insert, delete and
 * single-row statements. Before writing, elements can be validated through _PruefeSchluesselFelder
 * and the NosePruefung rules.
 */
namespace ElvoNex.Datenzugriff {
    using ElvoNex.Tools;
    using global::GlobaleDefinitionen;
    using System;
    using System.Collections.Concurrent;
    using System.Data;

    /// <summary>
    /// Ermöglicht die Datenbankzugriffe auf die Tabelle <b>nose</b>.
    /// </summary>
    /// <remarks>
    /// <para>Diese Klasse wird normalerweise nicht direkt instanziiert. Bitte <see cref="DatenMapperVerzeichnis"/> verwenden.</para>
    /// </remarks>
    /// <threadsafety static="false" instance="false" />
    public class NoseMapper : DatenMapper<Nose>, INoseMapper {
        /// <summary>
        /// Definiert die zusätzlichen SQL-Statements für diesen Mapper.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements() {
            // The short list returns only the Mandant column for every nose row of the given
            // Mandant, one value per supplier entry.
            _SqlSelectKurzliste = "SELECT nose_mandant FROM dbo.nose WHERE nose_mandant = @Mandant";
            // The join with lief is an inner join, so a nose row without a matching supplier for
            // the same Mandant is dropped. The join with fili is a left outer join, so rows
            // without a delivery branch are still returned with fili_kurz null.
            // _DefiniereGenerierteSqlStatements also assigns _SqlSelectAlle; the base class's call
            // order decides which of the two texts is in effect.
            _SqlSelectAlle      = "\r\nSELECT nose.*, lief_kurz, lief_ilnummer, fili_kurz\r\n  FROM dbo.nose JOIN dbo.lief ON nose_mandant  = lief_mandant \r\n                             AND nose_key_lief = lief_key_lief\r\n                LEFT OUTER JOIN dbo.fili ON nose_key_fili_lieferort = fili_key_fili \r\n                                        AND nose_mandant = fili_mandant\r\n WHERE nose_mandant  = @Mandant";
        }

        /// <summary>
        /// Adds the extra joined columns to an element the base class has already filled from the
        /// same record.
        /// </summary>
        protected override Nose _AktualisiereDatenobjektAus(IDataRecord datensatz, Nose element) {
            return _AktualisiereEinstellung(datensatz, element);
        }

        /// <summary>
        /// Copies the supplier short name, the supplier's ILN number and the delivery branch's
        /// short name into display fields. These columns appear only in the joined select-all
        /// query, not in dbo.nose itself.
        /// </summary>
        private Nose _AktualisiereEinstellung(IDataRecord datensatz, Nose element) {
            element.lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz");
            element.lief_ilnummer = _ErmittleWert<string>(datensatz, "lief_ilnummer");
            element.fili_lieferort_kurz = _ErmittleWert<string>(datensatz, "fili_kurz");
            return element;
        }

        /// <summary>
        /// Definiert die generierten SQL-Statements für diesen Mapper.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {
            // A plain select-all without joins, so it returns no lief_kurz, lief_ilnummer or
            // fili_kurz columns.
            _SqlSelectAlle      = @"SELECT * FROM dbo.nose WHERE nose_mandant = @Mandant";
            // Mandant plus supplier key identify one row, so each supplier has at most one nose
            // entry per Mandant.
            _SqlSelectEinen     = "SELECT * FROM dbo.nose WHERE nose_mandant = @NoseMandant"
                                + "   AND nose_key_lief = @NoseKeyLief";
            _SqlDelete          = "DELETE FROM dbo.nose WHERE nose_mandant = @NoseMandant"
                                + "   AND nose_key_lief = @NoseKeyLief";
            // Every non-key column is overwritten from the element, including editor, edit date
            // and creation date, so the caller must set these itself. The Mandant and supplier key
            // cannot be changed by an update because they appear only in the WHERE clause.
            _SqlUpdate          = " UPDATE dbo.nose"
                                + "    SET nose_aktiv = @NoseAktiv,"
                                + "        nose_start_datum = @NoseStartDatum,"
                                + "        nose_end_datum = @NoseEndDatum,"
                                + "        nose_artikel_startvorgang = @NoseArtikelStartvorgang,"
                                + "        nose_auswahl_ist_bestand = @NoseAuswahlIstBestand,"
                                + "        nose_dispo_ist_bestand = @NoseDispoIstBestand,"
                                + "        nose_bestand_tage_bis_lieferung = @NoseBestandTageBisLieferung,"
                                + "        nose_bestand_tage_lieferverzug = @NoseBestandTageLieferverzug,"
                                + "        nose_vpe_aufrunden = @NoseVpeAufrunden,"
                                + "        nose_vpe_rundungspos = @NoseVpeRundungspos,"
                                + "        nose_mindestauftragswert = @NoseMindestauftragswert,"
                                + "        nose_maximalauftragswert = @NoseMaximalauftragswert,"
                                + "        nose_offene_auftraege_nutzen = @NoseOffeneAuftraegeNutzen,"
                                + "        nose_beig = @NoseBeig,"
                                + "        nose_liefertermin_heute_plus = @NoseLieferterminHeutePlus,"
                                + "        nose_datum_letzte_ausfuehrung = @NoseDatumLetzteAusfuehrung,"
                                + "        nose_editor = @NoseEditor,"
                                + "        nose_editdat = @NoseEditdat,"
                                + "        nose_anlagedatum = @NoseAnlagedatum,"
                                + "        nose_auftrag_anlegen_wenn_mindestwert_unterschritten = @NoseAuftragAnlegenWennMindestwertUnterschritten,"
                                + "        nose_auftrag_anlegen_wenn_maximalwert_ueberschritten = @NoseAuftragAnlegenWennMaximalwertUeberschritten,"
                                + "        nose_frequenz = @NoseFrequenz,"
                                + "        nose_montag = @NoseMontag,"
                                + "        nose_dienstag = @NoseDienstag,"
                                + "        nose_mittwoch = @NoseMittwoch,"
                                + "        nose_donnerstag = @NoseDonnerstag,"
                                + "        nose_freitag = @NoseFreitag,"
                                + "        nose_samstag = @NoseSamstag,"
                                + "        nose_sonntag = @NoseSonntag,"
                                + "        nose_sortiment_aufrunden = @NoseSortimentAufrunden,"
                                + "        nose_key_fili_lieferort = @NoseKeyFiliLieferort"
                                + " WHERE nose_mandant = @NoseMandant"
                                + "   AND nose_key_lief = @NoseKeyLief";
            // Inserts all 33 columns. The column list, the VALUES list and the save parameter list
            // must name the same fields, so a new column has to be added in all three places and
            // in the update.
            _SqlInsert          = "INSERT dbo.nose (nose_mandant, nose_key_lief, nose_aktiv, nose_start_datum,"
                                + "   nose_end_datum, nose_artikel_startvorgang, nose_auswahl_ist_bestand, nose_dispo_ist_bestand,"
                                + "   nose_bestand_tage_bis_lieferung, nose_bestand_tage_lieferverzug, nose_vpe_aufrunden, nose_vpe_rundungspos,"
                                + "   nose_mindestauftragswert, nose_maximalauftragswert, nose_offene_auftraege_nutzen, nose_beig,"
                                + "   nose_liefertermin_heute_plus, nose_datum_letzte_ausfuehrung, nose_editor, nose_editdat,"
                                + "   nose_anlagedatum, nose_auftrag_anlegen_wenn_mindestwert_unterschritten, nose_auftrag_anlegen_wenn_maximalwert_ueberschritten, nose_frequenz,"
                                + "   nose_montag, nose_dienstag, nose_mittwoch, nose_donnerstag,"
                                + "   nose_freitag, nose_samstag, nose_sonntag, nose_sortiment_aufrunden,"
                                + "   nose_key_fili_lieferort)"
                                + " VALUES (@NoseMandant, @NoseKeyLief, @NoseAktiv, @NoseStartDatum,"
                                + "   @NoseEndDatum, @NoseArtikelStartvorgang, @NoseAuswahlIstBestand, @NoseDispoIstBestand,"
                                + "   @NoseBestandTageBisLieferung, @NoseBestandTageLieferverzug, @NoseVpeAufrunden, @NoseVpeRundungspos,"
                                + "   @NoseMindestauftragswert, @NoseMaximalauftragswert, @NoseOffeneAuftraegeNutzen, @NoseBeig,"
                                + "   @NoseLieferterminHeutePlus, @NoseDatumLetzteAusfuehrung, @NoseEditor, @NoseEditdat,"
                                + "   @NoseAnlagedatum, @NoseAuftragAnlegenWennMindestwertUnterschritten, @NoseAuftragAnlegenWennMaximalwertUeberschritten, @NoseFrequenz,"
                                + "   @NoseMontag, @NoseDienstag, @NoseMittwoch, @NoseDonnerstag,"
                                + "   @NoseFreitag, @NoseSamstag, @NoseSonntag, @NoseSortimentAufrunden,"
                                + "   @NoseKeyFiliLieferort)";
            // Removes every nose row of one Mandant; it is bound to @Mandant rather than to the
            // element's key parameters.
            _SqlDeleteFuerFilter= "DELETE FROM dbo.nose WHERE nose_mandant = @Mandant";
        }

        /// <summary>
        /// Überprüft die Werte der Schlüsselfelder eines maximal gefüllten Datenobjekts.
        /// </summary>
        /// <param name="element">Das zu untersuchende Datenobjekt.</param>
        protected override void _PruefeSchluesselFelder(Nose element) {
            // Only the Mandant is checked. A supplier key of zero or below passes this check.
            if(element.nose_mandant <= 0) {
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
        public override Nose ErzeugeDatenObjektAus(IDataRecord datensatz) {
            // Builds a fresh object from one record of any query that returns every dbo.nose
            // column.
            Nose element = new Nose();
            // Each type argument states the CLR type a column is read as and must fit the column's
            // SQL type. The end date, the date of the last run and the delivery branch key are
            // read as nullable types, so a database null can be represented.
            element.nose_mandant = _ErmittleWert<byte>(datensatz, "nose_mandant");
            element.nose_key_lief = _ErmittleWert<int>(datensatz, "nose_key_lief");
            element.nose_aktiv = _ErmittleWert<bool>(datensatz, "nose_aktiv");
            element.nose_start_datum = _ErmittleWert<DateTime>(datensatz, "nose_start_datum");
            element.nose_end_datum = _ErmittleWert<Nullable<DateTime>>(datensatz, "nose_end_datum");
            element.nose_artikel_startvorgang = _ErmittleWert<byte>(datensatz, "nose_artikel_startvorgang");
            element.nose_auswahl_ist_bestand = _ErmittleWert<bool>(datensatz, "nose_auswahl_ist_bestand");
            element.nose_dispo_ist_bestand = _ErmittleWert<bool>(datensatz, "nose_dispo_ist_bestand");
            element.nose_bestand_tage_bis_lieferung = _ErmittleWert<Int16>(datensatz, "nose_bestand_tage_bis_lieferung");
            element.nose_bestand_tage_lieferverzug = _ErmittleWert<Int16>(datensatz, "nose_bestand_tage_lieferverzug");
            element.nose_vpe_aufrunden = _ErmittleWert<bool>(datensatz, "nose_vpe_aufrunden");
            element.nose_vpe_rundungspos = _ErmittleWert<byte>(datensatz, "nose_vpe_rundungspos");
            element.nose_mindestauftragswert = _ErmittleWert<decimal>(datensatz, "nose_mindestauftragswert");
            element.nose_maximalauftragswert = _ErmittleWert<decimal>(datensatz, "nose_maximalauftragswert");
            element.nose_offene_auftraege_nutzen = _ErmittleWert<bool>(datensatz, "nose_offene_auftraege_nutzen");
            element.nose_beig = _ErmittleWert<string>(datensatz, "nose_beig");
            element.nose_liefertermin_heute_plus = _ErmittleWert<Int16>(datensatz, "nose_liefertermin_heute_plus");
            element.nose_datum_letzte_ausfuehrung = _ErmittleWert<Nullable<DateTime>>(datensatz, "nose_datum_letzte_ausfuehrung");
            element.nose_editor = _ErmittleWert<Int16>(datensatz, "nose_editor");
            element.nose_editdat = _ErmittleWert<DateTime>(datensatz, "nose_editdat");
            element.nose_anlagedatum = _ErmittleWert<DateTime>(datensatz, "nose_anlagedatum");
            element.nose_auftrag_anlegen_wenn_mindestwert_unterschritten = _ErmittleWert<bool>(datensatz, "nose_auftrag_anlegen_wenn_mindestwert_unterschritten");
            element.nose_auftrag_anlegen_wenn_maximalwert_ueberschritten = _ErmittleWert<bool>(datensatz, "nose_auftrag_anlegen_wenn_maximalwert_ueberschritten");
            element.nose_frequenz = _ErmittleWert<byte>(datensatz, "nose_frequenz");
            element.nose_montag = _ErmittleWert<bool>(datensatz, "nose_montag");
            element.nose_dienstag = _ErmittleWert<bool>(datensatz, "nose_dienstag");
            element.nose_mittwoch = _ErmittleWert<bool>(datensatz, "nose_mittwoch");
            element.nose_donnerstag = _ErmittleWert<bool>(datensatz, "nose_donnerstag");
            element.nose_freitag = _ErmittleWert<bool>(datensatz, "nose_freitag");
            element.nose_samstag = _ErmittleWert<bool>(datensatz, "nose_samstag");
            element.nose_sonntag = _ErmittleWert<bool>(datensatz, "nose_sonntag");
            element.nose_sortiment_aufrunden = _ErmittleWert<bool>(datensatz, "nose_sortiment_aufrunden");
            element.nose_key_fili_lieferort = _ErmittleWert<Nullable<int>>(datensatz, "nose_key_fili_lieferort");
            // Marks an object just read from the database as unchanged, so it does not count as
            // pending work until a property is edited.
            element.Status = ElementStatus.Unveraendert;
            return element;
        }

        /// <summary>
        /// Erstellt eine Parameterliste für das Speichern des Datenobjekts in die Datenbank.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gespeichert werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Nose element) {
            // Feeds both _SqlUpdate and _SqlInsert. The names must match the @placeholders in
            // those statements, and @NoseMandant and @NoseKeyLief also serve as the update's WHERE
            // key.
            return new IDataParameter[] {
                Abfragen.ErzeugeParameter("@NoseMandant", element.nose_mandant),
                Abfragen.ErzeugeParameter("@NoseKeyLief", element.nose_key_lief),
                Abfragen.ErzeugeParameter("@NoseAktiv", element.nose_aktiv),
                Abfragen.ErzeugeParameter("@NoseStartDatum", element.nose_start_datum),
                Abfragen.ErzeugeParameter("@NoseEndDatum", element.nose_end_datum),
                Abfragen.ErzeugeParameter("@NoseArtikelStartvorgang", element.nose_artikel_startvorgang),
                Abfragen.ErzeugeParameter("@NoseAuswahlIstBestand", element.nose_auswahl_ist_bestand),
                Abfragen.ErzeugeParameter("@NoseDispoIstBestand", element.nose_dispo_ist_bestand),
                Abfragen.ErzeugeParameter("@NoseBestandTageBisLieferung", element.nose_bestand_tage_bis_lieferung),
                Abfragen.ErzeugeParameter("@NoseBestandTageLieferverzug", element.nose_bestand_tage_lieferverzug),
                Abfragen.ErzeugeParameter("@NoseVpeAufrunden", element.nose_vpe_aufrunden),
                Abfragen.ErzeugeParameter("@NoseVpeRundungspos", element.nose_vpe_rundungspos),
                Abfragen.ErzeugeParameter("@NoseMindestauftragswert", element.nose_mindestauftragswert),
                Abfragen.ErzeugeParameter("@NoseMaximalauftragswert", element.nose_maximalauftragswert),
                Abfragen.ErzeugeParameter("@NoseOffeneAuftraegeNutzen", element.nose_offene_auftraege_nutzen),
                Abfragen.ErzeugeParameter("@NoseBeig", element.nose_beig),
                Abfragen.ErzeugeParameter("@NoseLieferterminHeutePlus", element.nose_liefertermin_heute_plus),
                Abfragen.ErzeugeParameter("@NoseDatumLetzteAusfuehrung", element.nose_datum_letzte_ausfuehrung),
                Abfragen.ErzeugeParameter("@NoseEditor", element.nose_editor),
                Abfragen.ErzeugeParameter("@NoseEditdat", element.nose_editdat),
                Abfragen.ErzeugeParameter("@NoseAnlagedatum", element.nose_anlagedatum),
                Abfragen.ErzeugeParameter("@NoseAuftragAnlegenWennMindestwertUnterschritten", element.nose_auftrag_anlegen_wenn_mindestwert_unterschritten),
                Abfragen.ErzeugeParameter("@NoseAuftragAnlegenWennMaximalwertUeberschritten", element.nose_auftrag_anlegen_wenn_maximalwert_ueberschritten),
                Abfragen.ErzeugeParameter("@NoseFrequenz", element.nose_frequenz),
                Abfragen.ErzeugeParameter("@NoseMontag", element.nose_montag),
                Abfragen.ErzeugeParameter("@NoseDienstag", element.nose_dienstag),
                Abfragen.ErzeugeParameter("@NoseMittwoch", element.nose_mittwoch),
                Abfragen.ErzeugeParameter("@NoseDonnerstag", element.nose_donnerstag),
                Abfragen.ErzeugeParameter("@NoseFreitag", element.nose_freitag),
                Abfragen.ErzeugeParameter("@NoseSamstag", element.nose_samstag),
                Abfragen.ErzeugeParameter("@NoseSonntag", element.nose_sonntag),
                Abfragen.ErzeugeParameter("@NoseSortimentAufrunden", element.nose_sortiment_aufrunden),
                Abfragen.ErzeugeParameter("@NoseKeyFiliLieferort", element.nose_key_fili_lieferort)
            };
        }

        /// <summary>
        /// Erstellt eine Parameterliste für das Löschen des Datenobjekts in der Datenbank.
        /// </summary>
        /// <param name="element">Das Datenobjekt, das gelöscht werden soll.</param>
        /// <returns>Die Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Nose element) {
            // Only the two key parameters are supplied, matching the WHERE clause of _SqlDelete.
            return new IDataParameter[] {
                Abfragen.ErzeugeParameter("@NoseMandant", element.nose_mandant),
                Abfragen.ErzeugeParameter("@NoseKeyLief", element.nose_key_lief)
            };
        }

        /// <summary>
        /// Ermittelt die auf dem Element aktuell auszuführenden Prüfungen.
        /// </summary>
        /// <param name="element">Das Element, das untersucht werden soll.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Nose element) {
            // A new NosePruefung is created on each call, and its result replaces the previous
            // error list rather than adding to it.
            AktuelleFehlermeldungen = new NosePruefung().Pruefe(element);
        }
    }
}
