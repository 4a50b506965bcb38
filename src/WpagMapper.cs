using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Diese Klasse überträgt Warenprotokolleinträge (<see cref="Wpag"/>-Objekte) zwischen Datenbank und Datenzugriff.
    /// </summary>
    public class WpagMapper : DatenMapper<Wpag>, IWpagMapper
    {
        /// <summary>
        /// The cost-distribution key update is handed to this collaborator. The parameterless
        /// constructor supplies the default implementation, and tests can pass their own.
        /// </summary>
        private readonly IWpagVerteilschluesselAktualisierer _WpagVerteilschluesselAktualisierer;
        private string _SqlSuchFreieWareneingange;
        private string _SqlUpdateZuordnung;
        
        /// <summary>
        /// Erstellt eine Instanz der Klasse <see cref="WpagMapper" />.
        /// </summary>
        public WpagMapper()
            : this(new WpagVerteilschluesselAktualisierer())
        { }

        /// <summary>
        /// Erstellt eine Instanz der Klasse <see cref="WpagMapper"/>.
        /// </summary>
        /// <param name="wpagVerteilschluesselAktualisierer">Eine Instanz von <see cref="IWpagVerteilschluesselAktualisierer"/>.</param>
        public WpagMapper(IWpagVerteilschluesselAktualisierer wpagVerteilschluesselAktualisierer)
        {
            _WpagVerteilschluesselAktualisierer = wpagVerteilschluesselAktualisierer;
        }
        
        /// <summary>
        /// Definiert die SQL-Statements, die nicht auf den automatisch generierten SQL-Statements basieren.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = "SELECT wpag_mandant FROM dbo.wpag WHERE wpag_mandant = @Mandant";

            // The LEFT JOIN keeps log entries that have no wezi row. ISNULL turns their quantity
            // into 0, and the alias wpag_Menge puts that allocated quantity where the quantity
            // column is normally read. Only the key columns and this quantity are selected.
            _SqlSuchFreieWareneingange = @"
SELECT ISNULL(wezi_menge, 0) AS wpag_Menge, wpag_pos_ref, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_key_fili
  FROM dbo.wpag 
  LEFT OUTER JOIN dbo.wezi ON wezi_key_wkop = wpag_key_wkop
 						  AND wezi_key_wpar = wpag_key_wpar
						  AND wezi_key_wpag = wpag_key_wpag
 WHERE wpag_mandant = @Mandant
";
            // <<Liste>> is replaced with a comma-separated list of wpag_key_wpag values on each
            // call. Editor and edit time are stamped together with the accounting key, and the
            // time comes from the database server clock, not the client.
            _SqlUpdateZuordnung = @"
UPDATE dbo.wpag
  SET wpag_key_akez = @KeyAkez,
      wpag_editor   = @Editor,
      wpag_editdat  = GETDATE()
WHERE wpag_mandant  = @Mandant
  AND wpag_key_wkop = @KeyWkop
  AND wpag_key_wpar = @KeyWpar
  AND wpag_key_wpag IN (<<Liste>>)
";
        }

        /// <summary>
        /// Ermittelt die Warenprotokolleinträge mit der zugeordneten Menge für die angegebenen Filterkriterien.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt mit Zugangsdaten für den Server.</param>
        /// <param name="filterkriterien">Eine Liste mit Filterkriterien</param>
        /// <returns>Eine <see cref="ObservableCollection{T}"/> mit den entsprechenden <see cref="Wpag"/>-Objekten.</returns>
        public ObservableCollection<Wpag> HoleZugeordneteMengeFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            // Filter criteria are added by the base class to this statement. The statement already
            // restricts to the client via @Mandant, so a filter must not bind that parameter
            // again.
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSuchFreieWareneingange);
        }

        /// <summary>
        /// Aktualisiert die Verteilschlüssel der angegebenen Warenprotokolleinträge.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt mit Zugangsdaten für den Server.</param>
        /// <param name="keyWpags">Die keys der zu aktualisierenden Warenprotokolleinträge (wpag_key_wpag).</param>
        /// <param name="keyVert">der Key des zu vergebenden Verteilschlüssels</param>
        /// <returns>
        /// Ein <see cref="FehlerObjekt"/>, das Fehler enthält, die nicht angezeigt wurden, oder
        /// null, wenn alles in Ordnung ist.
        /// </returns>
        public FehlerObjekt AktualisiereVerteilschluessel(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert)
        {
            // The updater is initialised on every call, so it always runs its blocks against this
            // mapper's current query object.
            _WpagVerteilschluesselAktualisierer.Initialisiere(Abfragen);
            return _WpagVerteilschluesselAktualisierer.AktualisiereBlockweise(serverParameter, keyWpags, keyVert);
        }

        /// <summary>
        /// Aktualisiert die wpag_key_akez in den angegebenen Warenprotokolleinträgen.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt mit Zugangsdaten für den Server.</param>
        /// <param name="keyWkop">der key der zugehörigen Buchungskopf</param>
        /// <param name="keyWpar">der key der zugehörigen Belegart</param>
        /// <param name="keyWpags">Die keys der zu aktualisierenden Warenprotokolleinträge (wpag_key_wpag).</param>
        /// <param name="keyAkez">Der key des Accounting-Zeitstempels, der zugeordnet werden soll.</param>
        /// <returns>
        /// Ein <see cref="FehlerObjekt"/> mit den aktuellen Fehlermeldungen.
        /// </returns>
        public FehlerObjekt AktualisiereZuordnungen(ServerParameter serverParameter, int keyWkop, int keyWpar, IEnumerable<int> keyWpags, int keyAkez)
        {
            // A fresh error object per call keeps messages from an earlier call out of this
            // result.
            AktuelleFehlermeldungen = new FehlerObjekt();
            var sqlParameter = new List<IDataParameter>
            {
                Abfragen.ErzeugeParameter("@KeyAkez", keyAkez),
                Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyWkop", keyWkop),
                Abfragen.ErzeugeParameter("@KeyWpar", keyWpar)
            };
            // The keys are ints, so the joined text holds only digits, minus signs and commas. For
            // example {3, 7, 12} gives "3,7,12". An IN list cannot be bound as one parameter, so
            // it is spliced into the statement text.
            string liste = string.Join(",", keyWpags);
            string updateStatement = _SqlUpdateZuordnung.Replace("<<Liste>>", liste);
            // All entries in the list are updated in one statement, and only those belonging to
            // the given posting header and document type.
            _FuehreSqlStatementAus(serverParameter, sqlParameter.ToArray(), updateStatement);
            return AktuelleFehlermeldungen;
        }

        /// <summary>
        /// Definiert die SQL-Statements, die auf den automatisch generierten SQL-Satements basieren.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.wpag WHERE wpag_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM wpag WHERE wpag_key_fili = @WpagKeyFili   AND wpag_pos_ref = @WpagPosRef   AND wpag_key_wpag = @WpagKeyWpag   AND wpag_key_wpar = @WpagKeyWpar   AND wpag_mandant = @WpagMandant   AND wpag_key_wkop = @WpagKeyWkop";
            _SqlDelete = "DELETE FROM wpag WHERE wpag_key_fili = @WpagKeyFili   AND wpag_pos_ref = @WpagPosRef   AND wpag_key_wpag = @WpagKeyWpag   AND wpag_key_wpar = @WpagKeyWpar   AND wpag_mandant = @WpagMandant   AND wpag_key_wkop = @WpagKeyWkop";
            _SqlUpdate = " UPDATE wpag    SET wpag_menge = @WpagMenge,        wpag_bestnr = @WpagBestnr,        wpag_lfd_nr = @WpagLfdNr,        wpag_editor = @WpagEditor,        wpag_editdat = @WpagEditdat,        wpag_kosten = @WpagKosten,        wpag_kosten_anlage = @WpagKostenAnlage,        wpag_ek_netto = @WpagEkNetto,        wpag_ek_netto_anlage = @WpagEkNettoAnlage,        wpag_ek_brutto = @WpagEkBrutto,        wpag_ek_brutto_anlage = @WpagEkBruttoAnlage,        wpag_key_vert = @WpagKeyVert,        wpag_verteilt = @WpagVerteilt,        wpag_key_akez = @WpagKeyAkez WHERE wpag_key_fili = @WpagKeyFili   AND wpag_pos_ref = @WpagPosRef   AND wpag_key_wpag = @WpagKeyWpag   AND wpag_key_wpar = @WpagKeyWpar   AND wpag_mandant = @WpagMandant   AND wpag_key_wkop = @WpagKeyWkop";
            _SqlInsert = "INSERT wpag (wpag_key_fili, wpag_pos_ref, wpag_key_wpag, wpag_key_wpar,   wpag_mandant, wpag_key_wkop, wpag_menge, wpag_bestnr,   wpag_lfd_nr, wpag_editor, wpag_editdat, wpag_kosten,   wpag_kosten_anlage, wpag_ek_netto, wpag_ek_netto_anlage, wpag_ek_brutto,   wpag_ek_brutto_anlage, wpag_key_vert, wpag_verteilt, wpag_key_akez) VALUES (@WpagKeyFili, @WpagPosRef, @WpagKeyWpag, @WpagKeyWpar,   @WpagMandant, @WpagKeyWkop, @WpagMenge, @WpagBestnr,   @WpagLfdNr, @WpagEditor, @WpagEditdat, @WpagKosten,   @WpagKostenAnlage, @WpagEkNetto, @WpagEkNettoAnlage, @WpagEkBrutto,   @WpagEkBruttoAnlage, @WpagKeyVert, @WpagVerteilt, @WpagKeyAkez)";
            _SqlDeleteFuerFilter = "DELETE FROM wpag WHERE wpag_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft, ob die für die Schlüssel benötigten Felder der übergebene Instanz gefüllt sind.
        /// </summary>
        /// <param name="element">Eine Instanz des zu überprüfenden Datenobjekts.</param>
        protected override void _PruefeSchluesselFelder(Wpag element)
        {
            // Only position, document type and client are checked here. The other key columns
            // (branch, wpag key, posting header) are used in the key statements but pass through
            // this check. A zero or negative value in any of the three checked fields rejects the
            // element before any SQL runs.
            if (element.wpag_pos_ref <= 0 || element.wpag_key_wpar <= 0 || element.wpag_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Setzt die Properties eines zu erstellenden Datenobjekts für die Werte aus der Datenbank.
        /// </summary>
        /// <param name="datensatz">Die aktuelle Position des aus der Datenbank geladenen <see cref="IDataRecord"/>.</param>
        /// <returns>Eine neue Instanz vom Typ <see cref="Wpag"/>.</returns>
        public override Wpag ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var daten = new Wpag();
            daten.wpag_key_fili = _ErmittleWert<int>(datensatz, "wpag_key_fili");
            // The generic types must match the column types: position and client are read as byte,
            // document type as short. Widening a column needs the same change here and in the
            // parameter list.
            daten.wpag_pos_ref = _ErmittleWert<byte>(datensatz, "wpag_pos_ref");
            daten.wpag_key_wpag = _ErmittleWert<int>(datensatz, "wpag_key_wpag");
            daten.wpag_key_wpar = _ErmittleWert<short>(datensatz, "wpag_key_wpar");
            daten.wpag_mandant = _ErmittleWert<byte>(datensatz, "wpag_mandant");
            daten.wpag_key_wkop = _ErmittleWert<int>(datensatz, "wpag_key_wkop");
            daten.wpag_menge = _ErmittleWert<int>(datensatz, "wpag_menge");
            // Order number, running number, distribution key and accounting key are nullable
            // columns, so they are read as nullable types.
            daten.wpag_bestnr = _ErmittleWert<int?>(datensatz, "wpag_bestnr");
            daten.wpag_lfd_nr = _ErmittleWert<short?>(datensatz, "wpag_lfd_nr");
            daten.wpag_editor = _ErmittleWert<short>(datensatz, "wpag_editor");
            daten.wpag_editdat = _ErmittleWert<DateTime>(datensatz, "wpag_editdat");
            daten.wpag_kosten = _ErmittleWert<decimal>(datensatz, "wpag_kosten");
            daten.wpag_kosten_anlage = _ErmittleWert<decimal>(datensatz, "wpag_kosten_anlage");
            daten.wpag_ek_netto = _ErmittleWert<decimal>(datensatz, "wpag_ek_netto");
            daten.wpag_ek_netto_anlage = _ErmittleWert<decimal>(datensatz, "wpag_ek_netto_anlage");
            daten.wpag_ek_brutto = _ErmittleWert<decimal>(datensatz, "wpag_ek_brutto");
            daten.wpag_ek_brutto_anlage = _ErmittleWert<decimal>(datensatz, "wpag_ek_brutto_anlage");
            daten.wpag_key_vert = _ErmittleWert<int?>(datensatz, "wpag_key_vert");
            daten.wpag_verteilt = _ErmittleWert<bool>(datensatz, "wpag_verteilt");
            daten.wpag_key_akez = _ErmittleWert<int?>(datensatz, "wpag_key_akez");
            // A freshly loaded object counts as unchanged, so saving it again does nothing until a
            // property is modified.
            daten.Status = ElementStatus.Unveraendert;
            return daten;
        }

        /// <summary>
        /// Erstellt eine ParameterListe für das Speichern von Änderungen im Datenbestand.
        /// </summary>
        /// <param name="element">Ein <see cref="Wpag"/>-Objekt.</param>
        /// <returns>
        /// Eine Liste mit übergebenen Parameterwerten.
        /// </returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Wpag element)
        {
            // One array serves both insert and update, so every name here must appear in
            // _SqlInsert and _SqlUpdate. The six key parameters also feed the WHERE clause of the
            // update.
            var parameterList = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@WpagKeyFili", element.wpag_key_fili),
                Abfragen.ErzeugeParameter("@WpagPosRef", element.wpag_pos_ref),
                Abfragen.ErzeugeParameter("@WpagKeyWpag", element.wpag_key_wpag),
                Abfragen.ErzeugeParameter("@WpagKeyWpar", element.wpag_key_wpar),
                Abfragen.ErzeugeParameter("@WpagMandant", element.wpag_mandant),
                Abfragen.ErzeugeParameter("@WpagKeyWkop", element.wpag_key_wkop),
                Abfragen.ErzeugeParameter("@WpagMenge", element.wpag_menge),
                Abfragen.ErzeugeParameter("@WpagBestnr", element.wpag_bestnr),
                Abfragen.ErzeugeParameter("@WpagLfdNr", element.wpag_lfd_nr),
                Abfragen.ErzeugeParameter("@WpagEditor", element.wpag_editor),
                Abfragen.ErzeugeParameter("@WpagEditdat", element.wpag_editdat),
                Abfragen.ErzeugeParameter("@WpagKosten", element.wpag_kosten),
                Abfragen.ErzeugeParameter("@WpagKostenAnlage", element.wpag_kosten_anlage),
                Abfragen.ErzeugeParameter("@WpagEkNetto", element.wpag_ek_netto),
                Abfragen.ErzeugeParameter("@WpagEkNettoAnlage", element.wpag_ek_netto_anlage),
                Abfragen.ErzeugeParameter("@WpagEkBrutto", element.wpag_ek_brutto),
                Abfragen.ErzeugeParameter("@WpagEkBruttoAnlage", element.wpag_ek_brutto_anlage),
                Abfragen.ErzeugeParameter("@WpagKeyVert", element.wpag_key_vert),
                Abfragen.ErzeugeParameter("@WpagVerteilt", element.wpag_verteilt),
                Abfragen.ErzeugeParameter("@WpagKeyAkez", element.wpag_key_akez),
            };
            return parameterList;
        }

        /// <summary>
        /// Erstellt eine ParameterListe für das Löschen von Daten im Datenbestand.
        /// </summary>
        /// <param name="element">Ein <see cref="Wpag"/>-Objekt.</param>
        /// <returns>
        /// Eine Liste mit übergebenen Parameterwerten.
        /// </returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Wpag element)
        {
            // These six columns are the full row key. They must match the WHERE clauses of
            // _SqlSelectEinen and _SqlDelete exactly, or a delete may hit no row or several.
            var parameterList = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@WpagKeyFili", element.wpag_key_fili),
                Abfragen.ErzeugeParameter("@WpagPosRef", element.wpag_pos_ref),
                Abfragen.ErzeugeParameter("@WpagKeyWpag", element.wpag_key_wpag),
                Abfragen.ErzeugeParameter("@WpagKeyWpar", element.wpag_key_wpar),
                Abfragen.ErzeugeParameter("@WpagMandant", element.wpag_mandant),
                Abfragen.ErzeugeParameter("@WpagKeyWkop", element.wpag_key_wkop)
            };
            return parameterList;
        }

        /// <summary>
        /// Überprüft das übergebene Datenobjekt und setzt die AkltuelleFehlermeldungen.
        /// </summary>
        /// <param name="element">Das zu überprüfende Datenobjekt.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Wpag element)
        {
            // The check result replaces the previous messages instead of being merged with them.
            AktuelleFehlermeldungen = new WpagPruefung().Pruefe(element);
        }
    }
}
