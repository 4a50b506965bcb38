using System;
using System.Data;

using GlobaleDefinitionen;

using ElvoNex.Datenzugriff.Artikelverwaltung.Interfaces;

namespace ElvoNex.Datenzugriff
{
    public class NosmMapper : DatenMapper<Nosm>, INosmMapper
    {
        /// <summary>
        /// Definiert die zusätzlichen SQL Statements für Einstellung.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list returns only the client column, one row per setting of that client.
            this._SqlSelectKurzliste = @"SELECT nosm_mandant FROM dbo.nosm WHERE nosm_mandant = @Mandant";
            // Inner join: a setting whose supplier has no lief row for the same client is not
            // returned by this query.
            this._SqlSelectAlle = @"
SELECT nosm.*, lief_kurz, lief_ilnummer
  FROM dbo.nosm JOIN dbo.lief ON nosm_mandant  = lief_mandant 
                             AND nosm_key_lief = lief_key_lief
 WHERE nosm_mandant  = @Mandant";
        }

        /// <summary>
        /// Aktualisiert das Datenobjekt anhand der Daten des Datensatzes.
        /// </summary>
        /// <param name="datensatz">Ein Datensatz mit Daten einer zugrunde liegenden Herkunft (z.B. Tabelle o.ä).</param>
        /// <param name="element">Das zu aktualisierende Element (IAbbildung)</param>
        /// <returns>Ein Element des Typs IAbbildung.</returns>
        protected override Nosm _AktualisiereDatenobjektAus(IDataRecord datensatz, Nosm element)
        {
            // Adds only the supplier columns from the joined query. The setting fields themselves
            // are filled by ErzeugeDatenObjektAus.
            return this._AktualisiereEinstellung(datensatz, element);
        }

        /// <summary>
        /// Aktualisiert das Datenobjekt anhand der Daten des Datensatzes.
        /// </summary>
        /// <param name="datensatz">Ein Datensatz mit Daten einer zugrunde liegenden Herkunft (z.B. Tabelle o.ä).</param>
        /// <param name="element">Das zu aktualisierende Element (IAbbildung)</param>
        /// <returns>Ein Element des Typs IAbbildung.</returns>
        private Nosm _AktualisiereEinstellung(IDataRecord datensatz, Nosm element)
        {
            // lief_kurz and lief_ilnummer exist only in the result of the joined SELECT, not in
            // the plain SELECT * of the nosm table.
            element.lief_kurz = this._ErmittleWert<string>(datensatz, "lief_kurz");
            element.lief_ilnummer = this._ErmittleWert<string>(datensatz, "lief_ilnummer");
            
            return element;
        }

        /// <summary>
        /// Definiert generierte SQL Statements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Plain SELECT * without the supplier join. It yields no lief_kurz or lief_ilnummer
            // columns.
            this._SqlSelectAlle = @"SELECT * FROM dbo.nosm WHERE nosm_mandant = @Mandant";
            // One row per client and supplier key. Select, update and delete all address a row by
            // this pair.
            this._SqlSelectEinen = @"SELECT * FROM dbo.nosm WHERE nosm_mandant = @NosmMandant
                                                               AND nosm_key_lief = @NosmKeyLief";
            this._SqlDelete = @"DELETE FROM dbo.nosm WHERE nosm_mandant = @NosmMandant
                                                       AND nosm_key_lief = @NosmKeyLief";
            // Client and supplier key are only used in the WHERE clause, so an update can never
            // move a setting to another supplier.
            this._SqlUpdate = @" UPDATE dbo.nosm
    SET nosm_aktiv = @NosmAktiv,
        nosm_auswahl_ist_bestand = @NosmAuswahlIstBestand,
        nosm_dispo_ist_bestand = @NosmDispoIstBestand,
        nosm_bestand_tage_bis_lieferung = @NosmBestandTageBisLieferung,
        nosm_bestand_tage_lieferverzug = @NosmBestandTageLieferverzug,
        nosm_vpe_aufrunden = @NosmVpeAufrunden,
        nosm_sortiment_aufrunden = @NosmSortimentAufrunden,
        nosm_pro_filiale_ein_auftrag = @NosmProFilialeEinAuftrag,
        nosm_editor = @NosmEditor,
        nosm_editdat = @NosmEditdat,
        nosm_anlagedatum = @NosmAnlagedatum
 WHERE nosm_mandant = @NosmMandant
   AND nosm_key_lief = @NosmKeyLief";
            this._SqlInsert = @"INSERT dbo.nosm (nosm_mandant,
                      nosm_key_lief,
                      nosm_aktiv,
                      nosm_auswahl_ist_bestand,
                      nosm_dispo_ist_bestand,
                      nosm_bestand_tage_bis_lieferung,
                      nosm_bestand_tage_lieferverzug,
                      nosm_vpe_aufrunden,
                      nosm_sortiment_aufrunden,
                      nosm_pro_filiale_ein_auftrag,
                      nosm_editor,
                      nosm_editdat,
                      nosm_anlagedatum)
     VALUES (@NosmMandant,
             @NosmKeyLief,
             @NosmAktiv,
             @NosmAuswahlIstBestand,
             @NosmDispoIstBestand,
             @NosmBestandTageBisLieferung,
             @NosmBestandTageLieferverzug,
             @NosmVpeAufrunden,
             @NosmSortimentAufrunden,
             @NosmProFilialeEinAuftrag,
             @NosmEditor,
             @NosmEditdat,
             @NosmAnlagedatum)";
            // Removes every setting of the client. It uses @Mandant, the same name as the list
            // queries, not the element parameter @NosmMandant.
            this._SqlDeleteFuerFilter = @"DELETE FROM dbo.nosm WHERE nosm_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft die Schlüsselfelder (mindestens 1) eines zu speichernden Elements auf Befüllung. Bei leeren Schlüsselfeldern wird eine Exception geworfen.
        /// </summary>
        /// <param name="element">Das zu prüfende Element (IAbbildung Typ)</param>
        protected override void _PruefeSchluesselFelder(Nosm element)
        {
            // Only the client is checked here. A supplier key of 0 passes this check.
            if (element.nosm_mandant <= 0)
                throw new ArgumentException();
        }

        /// <summary>
        /// Erstellt ein neues Datenobjekt aus den Daten eines Datensatzes.
        /// </summary>
        /// <param name="datensatz">Ein Datensatz mit Daten einer zugrunde liegenden Herkunft (z.B. Tabelle o.ä).</param>
        /// <returns>Ein Element des Typs IAbbildung.</returns>
        public override Nosm ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // The client is read as byte, so the column value must fit 0 to 255. The day counts
            // are read as short.
            Nosm erzeugteEinstellung = new Nosm { nosm_mandant = this._ErmittleWert<byte>(datensatz, "nosm_mandant"),
                                                      nosm_key_lief = this._ErmittleWert<int>(datensatz, "nosm_key_lief"),
                                                        nosm_aktiv = this._ErmittleWert<bool>(datensatz, "nosm_aktiv"),
                                                        nosm_auswahl_ist_bestand = this._ErmittleWert<bool>(datensatz, "nosm_auswahl_ist_bestand"),
                                                        nosm_dispo_ist_bestand = this._ErmittleWert<bool>(datensatz, "nosm_dispo_ist_bestand"),
                                                        nosm_bestand_tage_bis_lieferung = this._ErmittleWert<short>(datensatz, "nosm_bestand_tage_bis_lieferung"),
                                                        nosm_bestand_tage_lieferverzug = this._ErmittleWert<short>(datensatz, "nosm_bestand_tage_lieferverzug"),
                                                        nosm_vpe_aufrunden = this._ErmittleWert<bool>(datensatz, "nosm_vpe_aufrunden"),
                                                        nosm_sortiment_aufrunden = this._ErmittleWert<bool>(datensatz, "nosm_sortiment_aufrunden"),
                                                        nosm_pro_filiale_ein_auftrag = this._ErmittleWert<bool>(datensatz, "nosm_pro_filiale_ein_auftrag"),
                                                      nosm_editor = this._ErmittleWert<short>(datensatz, "nosm_editor"),
                                                      nosm_editdat = this._ErmittleWert<DateTime>(datensatz, "nosm_editdat"),
                                                      nosm_anlagedatum = this._ErmittleWert<DateTime>(datensatz, "nosm_anlagedatum") };
            // A freshly loaded object counts as unchanged, so saving it without edits does not
            // trigger an update or insert.
            erzeugteEinstellung.Status = ElementStatus.ExistierendUnverändert;

            return erzeugteEinstellung;
        }

        /// <summary>
        /// Erstellt eine Parameterliste für die Speicherung des Elementes.
        /// </summary>
        /// <param name="element">Das zu speichernde Daten-Element (IAbbildung Typ).</param>
        /// <returns>Eine Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Nosm element)
        {
            // Parameter names must match the placeholders of both _SqlInsert and _SqlUpdate,
            // because one list serves both statements.
            return new IDataParameter[] { this.Abfragen.ErzeugeParameter("@NosmMandant", element.nosm_mandant),
                                          this.Abfragen.ErzeugeParameter("@NosmKeyLief", element.nosm_key_lief),
                                          this.Abfragen.ErzeugeParameter("@NosmAktiv", element.nosm_aktiv),
                                          this.Abfragen.ErzeugeParameter("@NosmAuswahlIstBestand", element.nosm_auswahl_ist_bestand),
                                          this.Abfragen.ErzeugeParameter("@NosmDispoIstBestand", element.nosm_dispo_ist_bestand),
                                          this.Abfragen.ErzeugeParameter("@NosmBestandTageBisLieferung", element.nosm_bestand_tage_bis_lieferung),
                                          this.Abfragen.ErzeugeParameter("@NosmBestandTageLieferverzug", element.nosm_bestand_tage_lieferverzug),
                                                this.Abfragen.ErzeugeParameter("@NosmVpeAufrunden", element.nosm_vpe_aufrunden),
                                          this.Abfragen.ErzeugeParameter("@NosmSortimentAufrunden", element.nosm_sortiment_aufrunden),
                                          this.Abfragen.ErzeugeParameter("@NosmProFilialeEinAuftrag", element.nosm_pro_filiale_ein_auftrag),
                                          this.Abfragen.ErzeugeParameter("@NosmEditor", element.nosm_editor),
                                          this.Abfragen.ErzeugeParameter("@NosmEditdat", element.nosm_editdat),
                                          this.Abfragen.ErzeugeParameter("@NosmAnlagedatum", element.nosm_anlagedatum)
                                        };
        }

        /// <summary>
        /// Erstellt eine Parameterliste für das zu löschende Element.
        /// </summary>
        /// <param name="element">Ein Element (IAbbildung Typ).</param>
        /// <returns>Eine Parameterliste.</returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Nosm element)
        {
            // Only the two key columns are needed, matching the WHERE clause of _SqlDelete.
            return new IDataParameter[] { this.Abfragen.ErzeugeParameter("@NosmMandant", element.nosm_mandant),
                                          this.Abfragen.ErzeugeParameter("@NosmKeyLief", element.nosm_key_lief)
                                        };
        }

        /// <summary>
        /// Löst die Elementprüfungen aus und setzt die Fehlermeldungen für ein Element im Fehlerliste.
        /// </summary>
        /// <param name="element">Ein Element (IAbbildung Typ).</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Nosm element)
        {
            // Replaces the previous error list entirely with the result of the new check.
            this.AktuelleFehlermeldungen = (new NosmPruefung()).Pruefe(element);
        }
    }
}
