/*
 * Reads and updates return positions in table dbo.rvwp for one mandant. For reads,
 * HoleRetourenFuer has the injected ISqlErsteller build the field list, joins and order, writes
 * them into the shared _SqlSelectAlle text, runs it through _HoleAlleFuerFilter and then fills
 * localized status texts. Updates turn a key list into an IN clause inside fixed UPDATE templates
 * and return a FehlerObjekt that carries the statement when no row changed. The row limit
 * formatted into TOP comes from configuration loaded in InitialisiereMapper and from MitBild.
 */
namespace ElvoNex.Datenzugriff
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Linq;

    using ElvoNex.Resourcen;
    using Konfigurations.Manager;

    using global::GlobaleDefinitionen;

    using LogLevel = ElvoNex.LogLevel;

    /// <summary>
    /// Keeps _SqlSelectAlle as mutable instance state that HoleRetourenFuer rewrites in place, so
    /// successive calls on one instance build on the statement left by the previous call.
    /// </summary>
    public class RetourenUebersichtMapper : DatenMapper<RetourenUebersicht>, IRetourenUebersichtMapper
    {
        #region Variable

        /// <summary>
        /// Platzhalter c:PlatzhalterFeldListe, c:PlatzhalterJoin und c:PlatzhalterWhere werden 
        /// nach Anzahl Spalten und Joins gefüllt.
        /// </summary>
        private const string _SelectAlleRetouren = @"
SELECT TOP {0} <<PlatzhalterFeldListe>>
  FROM dbo.rvwp
  <<PlatzhalterJoin>>
  WHERE rvwp_mandant = @Mandant <<PlatzhalterWhere>>
";

        /// <summary>
        /// Platzhalter c:PlatzhalterFeldListe, c:PlatzhalterJoin und c:PlatzhalterWhere werden 
        /// nach Anzahl Spalten und Joins gefüllt.
        /// </summary>
        private const string _SelectAlleRetourenFuerCsv = @"
SELECT <<PlatzhalterFeldListe>>
  FROM dbo.rvwp
  <<PlatzhalterJoin>>
  WHERE rvwp_mandant = @Mandant <<PlatzhalterWhere>>
";

        /// <summary>
        /// Builds field list, joins and order for HoleRetourenFuer and can extend a statement for
        /// an encrypted database; its Platzhalter properties are read right after Erstelle.
        /// </summary>
        private readonly ISqlErsteller _SqlErsteller;
        /// <summary>
        /// Supplies localized status texts by resource key; its culture is set from the request
        /// language before each read.
        /// </summary>
        private readonly IWinWaResourcenManager _WinWaResourcenManager;
        /// <summary>
        /// UPDATE templates filled in _DefiniereGenerierteSqlStatements; each call replaces their
        /// &lt;&lt;PlatzhalterWhere&gt;&gt; in a copy, so the stored text keeps its placeholder.
        /// </summary>
        private string _SqlSetzeStatusKunde;
        private string _SqlSetzeStatusKundeUndBenachrichtigtAm;
        private string _SqlSetzeLieferantenantwort;
        /// <summary>
        /// Plain SELECT * template for filter queries; it is passed unchanged to
        /// _HoleAlleFuerFilter together with the filter criteria.
        /// </summary>
        private string _SqlSelectFuerFilter;
        /// <summary>
        /// Configured limit used when MitBild is true; falls back to 1000 in InitialisiereMapper.
        /// </summary>
        private int _MaxAnzahlErgebnisse;
        /// <summary>
        /// Configured limit used when MitBild is false; falls back to 10000 in InitialisiereMapper.
        /// </summary>
        private int _MaxAnzahlErgebnisseOhneBild;
        /// <summary>
        /// Row limit put into TOP {0}. It follows MitBild, so it starts as the limit without images.
        /// </summary>
        private int _AnzahlErgebnisse;
        private bool _MitBild;
        #endregion Variable

        #region Konstruktoren
        /// <summary>
        /// Default wiring: an RvwUebersichtSqlErsteller over the return list definitions with
        /// FilterJoinsRvwp(false) and the encryption flag false, plus a new resource manager.
        /// </summary>
        public RetourenUebersichtMapper() : this(new RvwUebersichtSqlErsteller(new RetListenDefinitionen(), new FilterJoinsRvwp(false), false), new WinWaResourcenManager())
        {
        }

        /// <summary>
        /// Takes both collaborators from outside; both row limits stay 0 until InitialisiereMapper
        /// runs.
        /// </summary>
        public RetourenUebersichtMapper(ISqlErsteller sqlErsteller, IWinWaResourcenManager winWaResourcenManager)
        {
            _SqlErsteller = sqlErsteller;
            _WinWaResourcenManager = winWaResourcenManager;
        }
        #endregion Konstruktoren

        #region Properties
        public bool MitBild
        {
            get
            {
                return _MitBild;
            }
            set
            {
                _MitBild = value;
                // Switching MitBild only changes the stored limit; _SqlSelectAlle keeps its old
                // TOP value until AktualisiereSqlStatements formats the template again. Example
                // with the fallback settings: true gives 1000, false gives 10000.
                _AnzahlErgebnisse = _MitBild ? _MaxAnzahlErgebnisse : _MaxAnzahlErgebnisseOhneBild;
            }
        }
        #endregion Properties

        #region Methoden
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // This mapper uses no short list statement.
            _SqlSelectKurzliste = string.Empty;
            // Formats the row limit into TOP {0}, for example TOP 10000; the field, join and where
            // placeholders stay in the text for HoleRetourenFuer.
            _SqlSelectAlle = string.Format(_SelectAlleRetouren, _AnzahlErgebnisse);
            _SqlSelectFuerFilter = @"
SELECT *
  FROM dbo.rvwp
  WHERE rvwp_mandant = @Mandant <<PlatzhalterWhere>>
";

            // Sets the customer status; the completion date is stamped only once, when it is still
            // NULL, the new customer status is 9 and the supplier status already is 9.
            _SqlSetzeStatusKunde = @"
UPDATE dbo.rvwp 
   SET rvwp_status_kunde = @StatusKunde,
       rvwp_erledigungsdatum = CASE WHEN rvwp_erledigungsdatum IS NULL AND @StatusKunde = 9 AND rvwp_status_lieferant = 9 THEN GETDATE() ELSE rvwp_erledigungsdatum END,
       rvwp_editdat = GETDATE(),
       rvwp_editor = @Editor
WHERE rvwp_mandant = @Mandant 
 <<PlatzhalterWhere>>";

            // Same as the plain customer status update, but also marks the customer as informed
            // and stamps the notification time; chosen when the status is 1.
            _SqlSetzeStatusKundeUndBenachrichtigtAm = @"
UPDATE dbo.rvwp 
   SET rvwp_status_kunde = @StatusKunde,
       rvwp_erledigungsdatum = CASE WHEN rvwp_erledigungsdatum IS NULL AND @StatusKunde = 9 AND rvwp_status_lieferant = 9 THEN GETDATE() ELSE rvwp_erledigungsdatum END,
       rvwp_kunde_informiert = 1,
       rvwp_kund_benachrichtigt_am = GETDATE(),
       rvwp_editdat = GETDATE(),
       rvwp_editor = @Editor
WHERE rvwp_mandant = @Mandant 
 <<PlatzhalterWhere>>";

            // Records a supplier answer. The customer status is only raised, never lowered: with
            // @StatusKunde 1 a row at 0 goes to 1, while a row at 5 stays 5. In SQL Server the
            // CASE for the completion date sees the customer status from before this UPDATE, so
            // the date is set only if that status was already 9.
            _SqlSetzeLieferantenantwort = @"
UPDATE dbo.rvwp 
   SET rvwp_status_lieferant = @StatusLieferant,
       rvwp_antwort_datum = @Datum,
       rvwp_gutschriftswert = @Gutschrift,
       rvwp_key_wunsch = @Lieferantenantwort,
       rvwp_kunde_informiert = @KundeInformiert,
       rvwp_kund_benachrichtigt_am = @KundeBenachrichtigtAm,
       rvwp_status_kunde = CASE WHEN rvwp_status_kunde < @StatusKunde THEN @StatusKunde ELSE rvwp_status_kunde END,
       rvwp_erledigungsdatum = CASE WHEN rvwp_erledigungsdatum IS NULL AND rvwp_status_kunde = 9 AND @StatusLieferant = 9 THEN GETDATE() ELSE rvwp_erledigungsdatum END,
       rvwp_editdat = GETDATE(),
       rvwp_editor = @Editor
WHERE rvwp_mandant = @Mandant 
 <<PlatzhalterWhere>>";
        }

        public override void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            // Both limits come from configuration keys for the return list, with 10000 rows
            // without images and 1000 with images as fallbacks.
            _MaxAnzahlErgebnisseOhneBild = KonfigurationsManager.Lies("AnzahlErgebnisseOhneBild[Retoure]", 10000);
            _MaxAnzahlErgebnisse = KonfigurationsManager.Lies("AnzahlErgebnisse[Retoure]", 1000);
            // The setter picks the limit that matches MitBild, which is false by default.
            MitBild = _MitBild;
            base.InitialisiereMapper(dbZugriff);
        }

        /// <summary>
        /// Returns those of the given keys whose supplier status is still below 9. Example: keys 3
        /// and 7, where row 7 has status 9, yield a list holding only 3.
        /// </summary>
        public IList<int> HoleRvwpKeysMitStatusLieferantNichtErledigt(ServerParameter parameter, IList<int> keyRvwp)
        {
            // An empty key list returns a new empty list without running a query.
            if (!keyRvwp.Any())
            {
                return new List<int>();
            }

            var retourenInformationen = _HoleAlleFuerFilter(parameter, _ErstelleFilterFuerStatusUndKeys(keyRvwp), _SqlSelectFuerFilter);
            return retourenInformationen.Select(x => x.rvwp_key_rvwp).ToList();
        }

        /// <summary>
        /// Two criteria: the keys as one comma separated string for an IN filter, and a supplier
        /// status below 9, the value the UPDATE statements treat as done.
        /// </summary>
        private IList<Filterkriterium> _ErstelleFilterFuerStatusUndKeys(IEnumerable<int> keyRvwp)
        {
            return new List<Filterkriterium>
                            {
                                Filterkriterium.FilterkriteriumFuer(Filtertyp.Sonstige, Operator.SelectIn, "rvwp_key_rvwp", string.Join(",", keyRvwp)),
                                Filterkriterium.FilterkriteriumFuer(Filtertyp.Sonstige, Operator.KleinerAls, "rvwp_status_lieferant", 9)
                            };
        }

        public FehlerObjekt SetzeLieferantenantwort(ServerParameter parameter, IList<int> keyRvwp, decimal? gutschrift, DateTime? datum, int lieferantenAntwort, bool kundeInformiert)
        {
            // Without keys it returns an error object at once instead of running an UPDATE.
            if (!keyRvwp.Any())
            {
                return new FehlerObjekt("RetourenUebersichtMapper: SetzeLieferantenantwort Fehlgeschlagen. Keine KeyRvwp/ausgewählte Elemente vorhanden.");
            }

            var sqlParameter = _ErstelleParameterListeFuerSetzeLieferantenantwort(parameter, gutschrift, datum, lieferantenAntwort, kundeInformiert);
            // Example: keys 3 and 7 become "AND rvwp_key_rvwp IN (3,7)" in place of
            // <<PlatzhalterWhere>>.
            var sql = _DefiniereSqlParameterFuerKeyRvwp(string.Join(",", keyRvwp));
            var anzahl = Abfragen.FuehreStatementAus(parameter, sql, sqlParameter, CommandType.Text);

            // Zero affected rows counts as failure, also when the keys match no row of this
            // mandant; the message carries the full statement.
            if (anzahl == 0)
            {
                return new FehlerObjekt("RetourenUebersichtMapper: SetzeLieferantenantwort Fehlgeschlagen. Statement:" + sql);
            }

            // Success is a FehlerObjekt built without a message.
            return new FehlerObjekt();
        }

        /// <summary>
        /// Sets one customer status on all given keys; which UPDATE template is used depends on the
        /// status value.
        /// </summary>
        public FehlerObjekt SetzeKundenStatus(ServerParameter parameter, IList<int> keyRvwp, int status)
        {
            var sqlParameter = _ErstelleParameterListeFuerSetzeKundenStatus(parameter, status);
            var sql = _DefiniereSqlStatementFuerStatusKunde(string.Join(",", keyRvwp), status);
            var anzahl = Abfragen.FuehreStatementAus(parameter, sql, sqlParameter, CommandType.Text);

            if (anzahl == 0)
            {
                return new FehlerObjekt("RetourenUebersichtMapper: SetzeKundenStatus Fehlgeschlagen. Statement:" + sql);
            }

            return new FehlerObjekt();
        }

        /// <summary>
        /// Status 1 picks the template that also sets rvwp_kunde_informiert and the notification
        /// time; any other value only sets the status and possibly the completion date.
        /// </summary>
        private string _DefiniereSqlStatementFuerStatusKunde(string filter, int status)
        {
            // Wenn Kunde Info bekommen hat = gesetzt wird
            if (status == 1)
            {
                return _SqlSetzeStatusKundeUndBenachrichtigtAm.Replace("<<PlatzhalterWhere>>", "AND rvwp_key_rvwp IN (" + filter + ")");
            }

            return _SqlSetzeStatusKunde.Replace("<<PlatzhalterWhere>>", "AND rvwp_key_rvwp IN (" + filter + ")");
        }

        /// <summary>
        /// Returns the supplier answer UPDATE with the key IN clause put in place of
        /// &lt;&lt;PlatzhalterWhere&gt;&gt;.
        /// </summary>
        private string _DefiniereSqlParameterFuerKeyRvwp(string filter)
        {
            return _SqlSetzeLieferantenantwort.Replace("<<PlatzhalterWhere>>", "AND rvwp_key_rvwp IN (" + filter + ")");
        }

        /// <summary>
        /// Parameter names match those used in both customer status templates.
        /// </summary>
        private IDataParameter[] _ErstelleParameterListeFuerSetzeKundenStatus(ServerParameter serverParameter, int status)
        {
            return new IDataParameter[]
                        {
                            Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                            Abfragen.ErzeugeParameter("@StatusKunde", status),
                            Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor)
                        };
        }

        private IDataParameter[] _ErstelleParameterListeFuerSetzeLieferantenantwort(ServerParameter serverParameter, decimal? gutschrift, DateTime? datum, int lieferantenAntwort, bool kundeInformiert)
        {
            return new IDataParameter[]
                        {
                            Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                            Abfragen.ErzeugeParameter("@StatusLieferant", 9),
                            Abfragen.ErzeugeParameter("@StatusKunde", kundeInformiert ? 1 : 0),
                            Abfragen.ErzeugeParameter("@Datum", datum),
                            Abfragen.ErzeugeParameter("@Gutschrift", gutschrift),
                            Abfragen.ErzeugeParameter("@Lieferantenantwort", lieferantenAntwort),
                            Abfragen.ErzeugeParameter("@KundeInformiert", kundeInformiert),
                            Abfragen.ErzeugeParameter("@KundeBenachrichtigtAm", DateTime.Now),
                            Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor)
                        };
        }

        /// <summary>
        /// Order matters: the culture is set first so status texts come out in the request
        /// language, Erstelle runs before PlatzhalterFeldListe is read, and placeholders are
        /// replaced before the encryption step.
        /// </summary>
        public ObservableCollection<RetourenUebersicht> HoleRetourenFuer(ServerParameter parameter, IList<Filterkriterium> filter, IList<Ferg> ergebnisSpalten, ArtikellistenDefinitionen listenDefinitionen)
        {
            _WinWaResourcenManager.SetzeKulturAusSprache(parameter.Sprache);
            _SqlErsteller.Erstelle(parameter, filter, ergebnisSpalten, listenDefinitionen);

            // An empty field list leaves no usable SELECT, so it logs an error and returns an
            // empty collection instead of querying.
            if (string.IsNullOrEmpty(_SqlErsteller.PlatzhalterFeldListe))
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Fehler beim Ermittlen der FeldListe.", parameter.UserId, "RetourenUebersichtMapper");
                return new ObservableCollection<RetourenUebersicht>();
            }

            // The replacement overwrites _SqlSelectAlle, so the placeholders are gone afterwards;
            // AktualisiereSqlStatements or AktualisiereSqlStatementsFuerCsv puts a template back
            // before a call with other columns.
            _ErsetzeDiePlatzhalterInSelectStatement();
            // The result of the encryption step is stored back, so it also stays in
            // _SqlSelectAlle.
            _SqlSelectAlle = _SqlErsteller.ErgaenzeStatementWennVerschluesselteDb(_SqlSelectAlle);
            return _SetzeTexteFuerStatusKundeUndLieferant(_HoleAlleFuerFilter(parameter, filter, _SqlSelectAlle));
        }

        /// <summary>
        /// Fills both status texts on each item in place and returns the same collection.
        /// </summary>
        private ObservableCollection<RetourenUebersicht> _SetzeTexteFuerStatusKundeUndLieferant(ObservableCollection<RetourenUebersicht> liste)
        {
            foreach (var retourenUebersicht in liste)
            {
                // The byte status is cast to its enum and the enum name serves as resource key; a
                // value without an enum member gives its number as the name.
                retourenUebersicht.StatusTextKunde = _WinWaResourcenManager[((StatusKundeEnum)retourenUebersicht.rvwp_status_kunde).ToString()];
                retourenUebersicht.StatusTextLieferant = _WinWaResourcenManager[((StatusLieferantEnum)retourenUebersicht.rvwp_status_lieferant).ToString()];
            }

            return liste;
        }

        /// <summary>
        /// &lt;&lt;PlatzhalterWhere&gt;&gt; is not touched here; it is passed on to
        /// _HoleAlleFuerFilter with the filter list.
        /// </summary>
        private void _ErsetzeDiePlatzhalterInSelectStatement()
        {
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterFeldListe>>", _SqlErsteller.PlatzhalterFeldListe);
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterJoin>>", _SqlErsteller.PlatzhalterJoin);
            // The ORDER BY clause only lands where the statement contains <<PlatzhalterOrderBy>>.
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterOrderBy>>", _ErstellePlatzhalterOrderBy());
        }

        /// <summary>
        /// Example: PlatzhalterOrderBy "rvwp_anlagedatum DESC" gives "ORDER BY rvwp_anlagedatum
        /// DESC"; empty or null gives an empty string.
        /// </summary>
        private string _ErstellePlatzhalterOrderBy()
        {
            if (!string.IsNullOrEmpty(_SqlErsteller.PlatzhalterOrderBy))
            {
                return "ORDER BY " + _SqlErsteller.PlatzhalterOrderBy;
            }

            return string.Empty;
        }

        /// <summary>
        /// Uses the fixed SELECT * template, so no field list or join from the SQL builder and no
        /// row limit apply.
        /// </summary>
        public IList<RetourenUebersicht> HoleRetourenFuerFilter(ServerParameter parameter, IList<Filterkriterium> filter)
        {
            _WinWaResourcenManager.SetzeKulturAusSprache(parameter.Sprache);
            return _SetzeTexteFuerStatusKundeUndLieferant(_HoleAlleFuerFilter(parameter, filter, _SqlSelectFuerFilter));
        }

        /// <summary>
        /// Switches to the template without TOP so an export is not cut at the row limit; its
        /// placeholders are filled by the next HoleRetourenFuer.
        /// </summary>
        public void AktualisiereSqlStatementsFuerCsv()
        {
            _SqlSelectAlle = _SelectAlleRetourenFuerCsv;
        }

        /// <summary>
        /// Restores the limited template with the current _AnzahlErgebnisse, which picks up any
        /// MitBild change.
        /// </summary>
        public void AktualisiereSqlStatements()
        {
            _SqlSelectAlle = string.Format(_SelectAlleRetouren, _AnzahlErgebnisse);
        }

        /// <summary>
        /// Reads each property by column name with the property's type; aliases such as
        /// LieferantKurz, Grund, Veroeffentlicher and Veroeffentlichungsdatum are the AS names
        /// written by RvwUebersichtSqlErsteller. The customer key, the answer type, the original
        /// key and two dates are read as nullable types.
        /// </summary>
        public override RetourenUebersicht ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var element = new RetourenUebersicht
                              {
                                    rvwp_key_rvwp = _ErmittleWert<int>(datensatz, "rvwp_key_rvwp"),
                                    agru_key_agru = _ErmittleWert<int>(datensatz, "agru_key_agru"),
                                    aaus_key_aaus = _ErmittleWert<byte>(datensatz, "aaus_key_aaus"),
                                    aaus_bild_name = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                                    rvwp_anlagedatum = _ErmittleWert<DateTime>(datensatz, "rvwp_anlagedatum"),
                                    rvwp_key_lief = _ErmittleWert<int>(datensatz, "rvwp_key_lief"),
                                    LieferantKurz = _ErmittleWert<string>(datensatz, "LieferantKurz"),
                                    HerstellerKurz = _ErmittleWert<string>(datensatz, "HerstellerKurz"),
                                    agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                                    grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                                    aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                                    agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                                    farb_bez = _ErmittleWert<string>(datensatz, "farb_bez"),
                                    sais_bez = _ErmittleWert<string>(datensatz, "sais_bez"),
                                    weit_bez = _ErmittleWert<string>(datensatz, "weit_bez"),
                                    rvwp_erledigungsdatum = _ErmittleWert<DateTime>(datensatz, "rvwp_erledigungsdatum"),
                                    aaus_OrderNr = _ErmittleWert<string>(datensatz, "aaus_OrderNr"),
                                    kdap_name = _ErmittleWert<string>(datensatz, "kdap_name"),
                                    pers_kurz = _ErmittleWert<string>(datensatz, "pers_kurz"),
                                    rvwp_bemerkung = _ErmittleWert<string>(datensatz, "rvwp_bemerkung"),
                                    FilialeVerkauf = _ErmittleWert<string>(datensatz, "FilialeVerkauf"),
                                    rvwp_menge = _ErmittleWert<int>(datensatz, "rvwp_menge"),
                                    rvwp_ek_netto = _ErmittleWert<decimal>(datensatz, "rvwp_ek_netto"),
                                    rvwp_vk_ist_brutto = _ErmittleWert<decimal>(datensatz, "rvwp_vk_ist_brutto"),
                                    rvwp_kunde_hat_ersatz = _ErmittleWert<bool>(datensatz, "rvwp_kunde_hat_ersatz"),
                                    rvwp_reparatur = _ErmittleWert<decimal>(datensatz, "rvwp_reparatur"),
                                    adre_telefon = _ErmittleWert<string>(datensatz, "adre_telefon"),
                                    adre_email = _ErmittleWert<string>(datensatz, "adre_email"),
                                    rekl_bez = _ErmittleWert<string>(datensatz, "rekl_bez"),
                                    reer_bez = _ErmittleWert<string>(datensatz, "reer_bez"),
                                    benu_login = _ErmittleWert<string>(datensatz, "benu_login"),
                                    rvwp_editdat = _ErmittleWert<DateTime>(datensatz, "rvwp_editdat"),
                                    rvwp_retourennummer = _ErmittleWert<string>(datensatz, "rvwp_retourennummer"),
                                    rvwp_retourennummer_kasse = _ErmittleWert<string>(datensatz, "rvwp_retourennummer_kasse"),
                                    rvwp_retourenart = _ErmittleWert<short>(datensatz, "rvwp_retourenart"),
                                    rvwp_status_kunde = _ErmittleWert<byte>(datensatz, "rvwp_status_kunde"),
                                    rvwp_status_lieferant = _ErmittleWert<byte>(datensatz, "rvwp_status_lieferant"),
                                    lief_retouren_konditionen = _ErmittleWert<string>(datensatz, "lief_retouren_konditionen"),
                                    rvwp_vertrauenslimit = _ErmittleWert<bool>(datensatz, "rvwp_vertrauenslimit"),
                                    rvwp_bestand_reduzieren = _ErmittleWert<bool>(datensatz, "rvwp_bestand_reduzieren"),
                                    Grund = _ErmittleWert<string>(datensatz, "Grund"),
                                    Erledigung = _ErmittleWert<string>(datensatz, "Erledigung"),
                                    Wo = _ErmittleWert<string>(datensatz, "Wo"),
                                    rvwp_retouren_posnr = _ErmittleWert<int>(datensatz, "rvwp_retouren_posnr"),
                                    rvwp_sonstiges1 = _ErmittleWert<decimal>(datensatz, "rvwp_sonstiges1"),
                                    rvwp_sonstiges2 = _ErmittleWert<decimal>(datensatz, "rvwp_sonstiges2"),
                                    rvwp_kunde_informiert = _ErmittleWert<bool>(datensatz, "rvwp_kunde_informiert"),
                                    rvwp_gutschriftswert = _ErmittleWert<decimal>(datensatz, "rvwp_gutschriftswert"),
                                    rvwp_antwort_datum = _ErmittleWert<DateTime>(datensatz, "rvwp_antwort_datum"),
                                    filialeBestandsverschiebung = _ErmittleWert<string>(datensatz, "filialeBestandsverschiebung"),
                                    rvwp_bestand_gebucht = _ErmittleWert<bool>(datensatz, "rvwp_bestand_gebucht"),
                                    adre_firma = _ErmittleWert<string>(datensatz, "adre_firma"),
                                    adre_firma2 = _ErmittleWert<string>(datensatz, "adre_firma2"),
                                    adre_name1 = _ErmittleWert<string>(datensatz, "adre_name1"),
                                    adre_name2 = _ErmittleWert<string>(datensatz, "adre_name2"),
                                    rvwp_key_kund = _ErmittleWert<int?>(datensatz, "rvwp_key_kund"),
                                    kund_kund = _ErmittleWert<decimal>(datensatz, "kund_kund"),
                                    rvwp_bonnr = _ErmittleWert<string>(datensatz, "rvwp_bonnr"),
                                    rvwp_we_datum = _ErmittleWert<DateTime>(datensatz, "rvwp_we_datum"),
                                    rvwp_lieferscheinnummer = _ErmittleWert<string>(datensatz, "rvwp_lieferscheinnummer"),
                                    rvwp_versandkosten = _ErmittleWert<decimal>(datensatz, "rvwp_versandkosten"),
                                    guts_nummer = _ErmittleWert<string>(datensatz, "guts_nummer"),
                                    rvwp_antwortart = _ErmittleWert<byte?>(datensatz, "rvwp_antwortart"),
                                    rvwp_gutscheinwert = _ErmittleWert<decimal>(datensatz, "rvwp_gutscheinwert"),
                                    rvwp_kunde_veroeffentlicht_am = _ErmittleWert<DateTime?>(datensatz, "rvwp_kunde_veroeffentlicht_am"),
                                    rvwp_kund_benachrichtigt_am = _ErmittleWert<DateTime?>(datensatz, "rvwp_kund_benachrichtigt_am"),
                                    rvwp_retoure = _ErmittleWert<bool>(datensatz, "rvwp_retoure"),
                                    rvwp_reklamation = _ErmittleWert<bool>(datensatz, "rvwp_reklamation"),
                                    Veroeffentlicher = _ErmittleWert<string>(datensatz, "Veroeffentlicher"),
                                    Veroeffentlichungsdatum = _ErmittleWert<DateTime>(datensatz, "Veroeffentlichungsdatum"),
                                    rvwp_key_rvwp_ursprung = _ErmittleWert<int?>(datensatz, "rvwp_key_rvwp_ursprung")
                              };

            return element;
        }
        #endregion Methoden
    }
}
