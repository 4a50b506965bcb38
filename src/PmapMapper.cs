/*
 * Maps rows of dbo.pmap (PreismodulPositionen records) to Pmap objects and back, supplying the SQL
 * texts and parameter lists used by the DatenMapper base class. Positions are keyed by
 * pmap_mandant, pmap_key_pmak and pmap_key_pmap. Two extra operations work on all positions of one
 * pmak key. ErmittleMaxKeyPmap reads the highest pmap_key_pmap stored for it. KopierePositionen
 * copies the positions not marked as deleted from one pmak key to another in a single INSERT ...
 * SELECT. Deleting through this mapper removes rows rather than marking them.
 */
using System;
using System.Data;
using System.IO;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    using GlobaleDefinitionen = global::GlobaleDefinitionen;
    /// <summary>
    /// Each position belongs to one header key pmap_key_pmak, and the three-column key drives the
    /// single-row select, update and delete.
    /// </summary>
    public class PmapMapper : DatenMapper<GlobaleDefinitionen.Pmap>, IPmapMapper
    {
        private string _SqlSelectMaxKeyPmap;    // SQL-Statement um die höchste KEY_PMAP aus der Datenbank zu ermitteln.
        private string _SqlInsertKopie;         // SQL-Statement um einen PreismodulPositionen-Datensatz zu kopieren.

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste =
                "SELECT pmap_mandant FROM dbo.pmap WHERE pmap_mandant = @Mandant";
            // Returns 0 when the pmak key has no positions, because MAX over no rows is null. Rows
            // marked as deleted count too, e.g. keys 1, 2 and a deleted 5 give 5.
            _SqlSelectMaxKeyPmap = "SELECT ISNULL(MAX(pmap_key_pmap), 0) AS 'MaxKeyPmap' " +
                                   "FROM dbo.pmap WHERE pmap_mandant = @Mandant " +
                                   "AND pmap_key_pmak = @KeyPmak";
            // Copies the positions of @KeyPmakKopieVon into @KeyPmak, keeping each pmap_key_pmap
            // and value column. The editor becomes @Editor and pmap_editdat the server time.
            // Positions with pmap_deldat set are skipped, so the copied pmap_deldat is always
            // null, while pmap_deleditor is copied as it is. E.g. source positions 1, 2 (deleted)
            // and 3 yield positions 1 and 3 under the new key.
            _SqlInsertKopie = @"
INSERT INTO dbo.pmap(pmap_mandant, 
                     pmap_key_pmak, 
                     pmap_key_pmap, 
                     pmap_key_agru, 
                     pmap_key_aaus, 
                     pmap_pos_ref, 
                     pmap_vk_neu, 
                     pmap_kalkulation_neu, 
                     pmap_editor, 
                     pmap_editdat, 
                     pmap_deldat, 
                     pmap_deleditor,
                     pmap_key_fili,
                     pmap_reduziert,
                     pmap_vk_soll_start)
     SELECT          pmap_mandant, 
                     @KeyPmak, 
                     pmap_key_pmap, 
                     pmap_key_agru, 
                     pmap_key_aaus, 
                     pmap_pos_ref, 
                     pmap_vk_neu, 
                     pmap_kalkulation_neu, 
                     @Editor, 
                     GETDATE(), 
                     pmap_deldat, 
                     pmap_deleditor,
                     pmap_key_fili,
                     pmap_reduziert,
                     pmap_vk_soll_start
       FROM dbo.pmap
      WHERE pmap_mandant = @Mandant
        AND pmap_key_pmak = @KeyPmakKopieVon
        AND pmap_deldat IS NULL
";
        }

        /// <summary>
        /// Ermittelt die höchste allein stehende KEY_PMAP, aus der Datenbank (PreismodulPositionen). Wird z.B. benötigt, wenn ein Datensatz erstellt werden soll.
        /// </summary>
        /// <param name="serverParameter"></param>
        /// <param name="aktion"></param>
        /// <returns></returns>
        public int ErmittleMaxKeyPmap(ServerParameter serverParameter, GlobaleDefinitionen.Pmak aktion)
        {
            // The value is the highest existing key, not a new one: for keys 1 to 4 it is 4, and 0
            // when none exist.
            int maxKeyPmap;
            try
            {
                var sqlParameter = new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    Abfragen.ErzeugeParameter("@KeyPmak", aktion.pmak_key_pmak)
                };
                // The pmap_mandant filter comes from serverParameter, while the pmak key comes
                // from aktion.pmak_key_pmak.
                var wert = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlSelectMaxKeyPmap, sqlParameter, CommandType.Text);

                // A null result makes ToString throw, and text that is not an int raises the
                // exception below; both end in the catch.
                if (!int.TryParse(wert.ToString(), out maxKeyPmap))
                    throw new Exception("Fehler beim Wandeln des Abfrageergebnis: " + wert);
            }
            catch (Exception ex)
            {
                // Every failure is logged and replaced by an InvalidDataException with a fixed
                // message, without the original exception as inner exception.
                LogSchreiber.SchreibeException(ex, serverParameter.UserId, "IPOS");
                throw new InvalidDataException("Preismodul: maxKeyPmap - konnte nicht ermittelt werden!");
            }
            return maxKeyPmap;
        }

        public FehlerObjekt KopierePositionen(ServerParameter serverParameter, int keyPmakKopieVon, int keyPmak)
        {
            // serverParameter supplies both the pmap_mandant filter and the editor written into
            // every copied row.
            var sqlParameter = new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                    Abfragen.ErzeugeParameter("@KeyPmakKopieVon", keyPmakKopieVon),
                    Abfragen.ErzeugeParameter("@KeyPmak", keyPmak)
                };
            try
            {
                // A single statement inserts all copied rows.
                Abfragen.FuehreStatementAus(serverParameter, _SqlInsertKopie, sqlParameter, CommandType.Text);
            }
            catch (Exception exception)
            {
                // Errors are logged and reported through the returned FehlerObjekt instead of
                // being thrown; a FehlerObjekt created without text is returned on success.
                LogSchreiber.SchreibeException(exception, serverParameter.UserId, "IPOS");
                return new FehlerObjekt("Preismodul: Positionen konnten nicht kopiert werden!");
            }

            return new FehlerObjekt();
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT" +
                             " * FROM dbo.pmap WHERE pmap_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM pmap WHERE pmap_mandant = @PmapMandant" +
                              "   AND pmap_key_pmak = @PmapKeyPmak" +
                              "   AND pmap_key_pmap = @PmapKeyPmap";
            // Removes the row for good, unlike the header mapper, whose Loesche marks headers as
            // deleted.
            _SqlDelete = "DELETE FROM pmap WHERE pmap_mandant = @PmapMandant" +
                         "   AND pmap_key_pmak = @PmapKeyPmak" +
                         "   AND pmap_key_pmap = @PmapKeyPmap";
            // Sets every column except the three key columns, which only select the row.
            _SqlUpdate = " UPDATE pmap" +
                         "    SET pmap_key_agru = @PmapKeyAgru," +
                         "        pmap_key_aaus = @PmapKeyAaus," +
                         "        pmap_pos_ref = @PmapPosRef," +
                         "        pmap_editor = @PmapEditor," +
                         "        pmap_editdat = @PmapEditdat," +
                         "        pmap_vk_neu = @PmapVkNeu," +
                         "        pmap_kalkulation_neu = @PmapKalkulationNeu," +
                         "        pmap_deldat = @PmapDeldat," +
                         "        pmap_deleditor = @PmapDeleditor," +
                         "        pmap_key_fili = @PmapKeyFili," +
                         "        pmap_reduziert = @PmapReduziert," +
                         "        pmap_vk_soll_start = @PmapVkSollStart" +
                         " WHERE pmap_mandant = @PmapMandant" +
                         "   AND pmap_key_pmak = @PmapKeyPmak" +
                         "   AND pmap_key_pmap = @PmapKeyPmap";
            // Lists all fifteen columns, matching the fifteen parameter names built in
            // _ErstelleParameterListeFuerSpeicherung.
            _SqlInsert = "INSERT pmap (pmap_mandant, pmap_key_pmak, pmap_key_pmap, pmap_key_agru," +
                         "   pmap_key_aaus, pmap_pos_ref, pmap_editor, pmap_editdat," +
                         "   pmap_vk_neu, pmap_kalkulation_neu, pmap_deldat, pmap_deleditor," +
                         "   pmap_key_fili, pmap_reduziert, pmap_vk_soll_start)" +
                         " VALUES (@PmapMandant, @PmapKeyPmak, @PmapKeyPmap, @PmapKeyAgru," +
                         "   @PmapKeyAaus, @PmapPosRef, @PmapEditor, @PmapEditdat," +
                         "   @PmapVkNeu, @PmapKalkulationNeu, @PmapDeldat, @PmapDeleditor," +
                         "   @PmapKeyFili, @PmapReduziert, @PmapVkSollStart)";
            // Removes all positions of one pmap_mandant, across every header key.
            _SqlDeleteFuerFilter = "DELETE FROM pmap WHERE pmap_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft die Schlüsselfelder, die das Datenbankobjekt eindeutig identifizieren
        /// </summary>
        /// <param name="element"></param>
        protected override void _PruefeSchluesselFelder(GlobaleDefinitionen.Pmap element)
        {
            // Only pmap_mandant is checked, raising an ArgumentException without message when it
            // is 0 or less; neither key column is checked here.
            if (element.pmap_mandant <= 0)
                throw new ArgumentException();
        }

        public override GlobaleDefinitionen.Pmap ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Reads each column into its property type; only pmap_deldat and pmap_deleditor are
            // read as nullable values.
            GlobaleDefinitionen.Pmap datenobjekt = new GlobaleDefinitionen.Pmap();
            datenobjekt.pmap_mandant = _ErmittleWert<byte>(datensatz, "pmap_mandant");
            datenobjekt.pmap_key_pmak = _ErmittleWert<int>(datensatz, "pmap_key_pmak");
            datenobjekt.pmap_key_pmap = _ErmittleWert<int>(datensatz, "pmap_key_pmap");
            datenobjekt.pmap_key_agru = _ErmittleWert<int>(datensatz, "pmap_key_agru");
            datenobjekt.pmap_key_aaus = _ErmittleWert<byte>(datensatz, "pmap_key_aaus");
            datenobjekt.pmap_pos_ref = _ErmittleWert<byte>(datensatz, "pmap_pos_ref");
            datenobjekt.pmap_editor = _ErmittleWert<short>(datensatz, "pmap_editor");
            datenobjekt.pmap_editdat = _ErmittleWert<DateTime>(datensatz, "pmap_editdat");
            datenobjekt.pmap_vk_neu = _ErmittleWert<decimal>(datensatz, "pmap_vk_neu");
            datenobjekt.pmap_kalkulation_neu = _ErmittleWert<decimal>(datensatz, "pmap_kalkulation_neu");
            datenobjekt.pmap_deldat = _ErmittleWert<DateTime?>(datensatz, "pmap_deldat");
            datenobjekt.pmap_deleditor = _ErmittleWert<short?>(datensatz, "pmap_deleditor");
            datenobjekt.pmap_key_fili = _ErmittleWert<int>(datensatz, "pmap_key_fili");
            datenobjekt.pmap_reduziert = _ErmittleWert<bool>(datensatz, "pmap_reduziert");
            datenobjekt.pmap_vk_soll_start = _ErmittleWert<decimal>(datensatz, "pmap_vk_soll_start");
            // Marks the freshly built object as matching its database row.
            datenobjekt.Status = ElementStatus.Unveraendert;
            return datenobjekt;

        }

        /// <summary>
        /// "Erzeugt aus einem PreismodulPositionen-Datenobjekt eine Liste von Parametern, die für die Datenbankoperation genutzt wird.
        /// </summary>
        /// <param name="element">PreismodulPositionen-Datenobjekt mit den Daten des PreismodulPositionen-Datensatzes.</param>
        /// <returns>IDataParameter[]</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(GlobaleDefinitionen.Pmap element)
        {
            // The names match the placeholders of both _SqlInsert and _SqlUpdate; the three key
            // parameters serve the update's WHERE clause.
            var parameterListe = new IDataParameter[]
            {
                    Abfragen.ErzeugeParameter("@PmapMandant", element.pmap_mandant),
                    Abfragen.ErzeugeParameter("@PmapKeyPmak", element.pmap_key_pmak),
                    Abfragen.ErzeugeParameter("@PmapKeyPmap", element.pmap_key_pmap),
                    Abfragen.ErzeugeParameter("@PmapKeyAgru", element.pmap_key_agru),
                    Abfragen.ErzeugeParameter("@PmapKeyAaus", element.pmap_key_aaus),
                    Abfragen.ErzeugeParameter("@PmapPosRef", element.pmap_pos_ref),
                    Abfragen.ErzeugeParameter("@PmapEditor", element.pmap_editor),
                    Abfragen.ErzeugeParameter("@PmapEditdat", element.pmap_editdat),
                    Abfragen.ErzeugeParameter("@PmapVkNeu", element.pmap_vk_neu),
                    Abfragen.ErzeugeParameter("@PmapKalkulationNeu", element.pmap_kalkulation_neu),
                    Abfragen.ErzeugeParameter("@PmapDeldat", element.pmap_deldat),
                    Abfragen.ErzeugeParameter("@PmapDeleditor", element.pmap_deleditor),
                    Abfragen.ErzeugeParameter("@PmapKeyFili", element.pmap_key_fili),
                    Abfragen.ErzeugeParameter("@PmapReduziert", element.pmap_reduziert),
                    Abfragen.ErzeugeParameter("@PmapVkSollStart", element.pmap_vk_soll_start)

            };
            return parameterListe;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(GlobaleDefinitionen.Pmap element)
        {
            // Only the three key columns are supplied, because the delete statement has no other
            // placeholders.
            var parameterListe = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@PmapMandant", element.pmap_mandant),
                Abfragen.ErzeugeParameter("@PmapKeyPmak", element.pmap_key_pmak),
                Abfragen.ErzeugeParameter("@PmapKeyPmap", element.pmap_key_pmap)
            };
            return parameterListe;
        }

        /// <summary>
        /// Prüft das PreismodulPositionen-Datenobjekt auf alle Felder (Länge, gültige Werte usw.) und liefert ggf. Fehlermeldungen zurück.
        /// </summary>
        /// <param name="element">PreismodulPositionen-Datenobjekt mit den PreismodulPositionen-Daten (Werte in Feldern).</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(GlobaleDefinitionen.Pmap element)
        {
            // Replaces the current error list with what PmapPruefung.Pruefe reports for this
            // element.
            AktuelleFehlermeldungen = new PmapPruefung().Pruefe(element);
        }
    }
}
