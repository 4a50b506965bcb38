/*
 * Maps invoice heads from ivok to InvRechnungskopf objects and holds the SQL to read them, to mark
 * one as done and to reset filtered ones. Reading goes through HoleAlleFuerFilter: the filter is
 * checked, the SQL creator builds its join from it, and the select gets that join inserted. The
 * base class then runs the select, and ErzeugeDatenObjektAus turns each row into an object. The
 * select text is an instance field rewritten on each read. Both update methods log failures and
 * return them as FehlerObjekt instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Der Objekt-Mapper für InvRechnungskopf.
    /// </summary>
    public class InvRechnungskopfMapper : DatenMapper<InvRechnungskopf>, IInvRechnungskopfMapper
    {
        /// <summary>
        /// Builds the join placeholder from the filter; HoleAlleFuerFilter calls Erstelle before
        /// PlatzhalterJoin is read.
        /// </summary>
        private readonly ISqlErstellerBasis _SqlErsteller;
        /// <summary>
        /// Set in _DefiniereGenerierteSqlStatements and null until that runs.
        /// </summary>
        private string _SqlSetzeAufErledigt;
        private string _SqlSetzeZurueck;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="InvRechnungskopfMapper"/> Klasse.
        /// </summary>
        public InvRechnungskopfMapper() : this(new InvAuswahlSqlErsteller())
        {
        }

        /// <summary>
        /// Lets a different SQL creator be passed in; the parameterless constructor uses
        /// InvAuswahlSqlErsteller.
        /// </summary>
        public InvRechnungskopfMapper(ISqlErstellerBasis sqlErsteller)
        {
            _SqlErsteller = sqlErsteller;
        }

        /// <summary>
        /// Erstellt anhand der vorhandenen Daten ein neues <see cref="InvRechnungskopf"/>-Objekt.
        /// </summary>
        /// <param name="datensatz">Der Datensatz aus dem die Daten ermittelt werden sollen.</param>
        /// <returns>Ein neues <see cref="InvRechnungskopf"/>-Objekt.</returns>
        public override InvRechnungskopf ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Several columns are computed aliases from the select. ivok_betrag_mwst is half plus
            // full VAT, so 7.00 and 19.00 give 26.00. ivok_umsatz_netto, read as RechnungsBetrag,
            // sums three net revenue columns. lief_kurz holds the GLN when the supplier key is 0.
            // The wezi values are subquery sums that are 0 when there are no goods receipts.
            InvRechnungskopf rechnung = new InvRechnungskopf
            {
                Erledigt = _ErmittleWert<bool>(datensatz, "ivok_erledigt"),
                IvokKeyIvok = _ErmittleWert<short>(datensatz, "ivok_key_ivok"),
                IvokKeyIvod = _ErmittleWert<int>(datensatz, "ivok_key_ivod"),
                IvokKeyLief = _ErmittleWert<int>(datensatz, "ivok_key_lief"),
                Rechnungsstatus = (Rechnungsstatus) _ErmittleWert<byte>(datensatz, "ivok_status"),
                Rechnungsnummer = _ErmittleWert<string>(datensatz, "ivok_rechnungsnr_lief"),
                Rechnungsdatum = _ErmittleWert<DateTime>(datensatz, "ivok_rechnungsdatum"),
                AnzahlPositionen = _ErmittleWert<int>(datensatz, "ivok_positionen"),
                Rechnungsmenge = _ErmittleWert<int>(datensatz, "ivok_menge"),
                Wareneingangsmenge = _ErmittleWert<int>(datensatz, "wezi_menge"),
                WareneingangsBetrag = _ErmittleWert<decimal>(datensatz, "wezi_ek_netto"),
                EkNettoWeMitAnreizpraemie = _ErmittleWert<decimal>(datensatz, "wezi_ek_netto_mit_anreizpraemie"),
                EkBrutto = _ErmittleWert<decimal>(datensatz, "ivok_ek_brutto"),
                EkNetto = _ErmittleWert<decimal>(datensatz, "ivok_ek_netto"),
                Zuschlag = _ErmittleWert<decimal>(datensatz, "ivok_zuschlag"),
                Abschlag = _ErmittleWert<decimal>(datensatz, "ivok_abschlag"),
                MwstBetrag = _ErmittleWert<decimal>(datensatz, "ivok_betrag_mwst"),
                RechnungsBetrag = _ErmittleWert<decimal>(datensatz, "ivok_umsatz_netto"),
                Bearbeitungsdatum = _ErmittleWert<DateTime>(datensatz, "ivok_editdat"),
                RechnungsBetragInklMwst = _ErmittleWert<decimal>(datensatz, "ivok_betrag_brutto"),
                Lieferant = _ErmittleWert<string>(datensatz, "lief_kurz")
            };
            // Runs after the initializer, so the object already holds every value read from the
            // row.
            rechnung.ErmittelRabatt();
            return rechnung;
        }

        /// <summary>
        /// Definiert alle generierten SQL-Statements für den Mapper.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only suppliers with lief_rechkontrol_aktiv = 1 are joined. The goods-receipt values
            // are rounded to two places: wezi_ek_netto for 3 units at 1.333 is 3.999, giving 4.00.
            // The incentive variant adds wezi_anreizpraemie_betrag to each unit price before
            // multiplying.
            _SqlSelectAlle =
            @"
SELECT DISTINCT ivok_erledigt, ivok_key_ivok, ivok_key_ivod, ivok_key_lief, ivok_status, ivok_rechnungsnr_lief, ivok_rechnungsdatum, ivok_positionen, ivok_menge, ivok_ek_brutto,
       ivok_ek_netto, ivok_zuschlag, ivok_abschlag, (ivok_betrag_mwst_halb + ivok_betrag_mwst_voll) AS 'ivok_betrag_mwst',
       ivok_betrag_brutto, ivok_editdat, CASE WHEN ivok_key_lief = 0 THEN ivok_gln_lieferant ELSE lief_kurz END AS 'lief_kurz', 
       (ivok_umsatz_netto_mwst_voll + ivok_umsatz_netto_mwst_halb + ivok_umsatz_netto_mwst_ohne) AS ivok_umsatz_netto,
       wezi_menge = ISNULL((SELECT SUM(m.wezi_menge) FROM dbo.wezi m
					 		 WHERE m.wezi_mandant = ivok_mandant 
					 		   AND m.wezi_key_ivod = ivok_key_ivod 
					 		   AND m.wezi_key_ivok = ivok_key_ivok), 0),
	   wezi_ek_netto = ISNULL((SELECT ROUND(SUM(e.wezi_menge * e.wezi_ek_netto), 2) FROM dbo.wezi e
						 		WHERE e.wezi_mandant = ivok_mandant 
					 		      AND e.wezi_key_ivod = ivok_key_ivod 
					 		      AND e.wezi_key_ivok = ivok_key_ivok), 0),
	   wezi_ek_netto_mit_anreizpraemie = ISNULL((SELECT ROUND(SUM(e.wezi_menge * (e.wezi_ek_netto + e.wezi_anreizpraemie_betrag)), 2) FROM dbo.wezi e
						 		WHERE e.wezi_mandant = ivok_mandant 
					 		      AND e.wezi_key_ivod = ivok_key_ivod 
					 		      AND e.wezi_key_ivok = ivok_key_ivok), 0)
  FROM dbo.ivok
      JOIN dbo.lief ON lief_mandant = ivok_mandant 
                    AND lief_key_lief = ivok_key_lief
                    AND lief_rechkontrol_aktiv = 1
  <<PlatzhalterJoin>>
 WHERE ivok_mandant = @Mandant 
   <<PlatzhalterWhere>>
 ORDER BY ivok_rechnungsnr_lief"
            ;

            // Carries only the mandant condition; SetzeZurueck appends the filter conditions
            // before running it.
            _SqlSetzeZurueck =
@"
UPDATE dbo.ivok 
   SET ivok_erledigt = 0 
 WHERE ivok_mandant = @Mandant";
            // The invoice is marked done, and statuses up to 6 become 0 while higher ones stay: 4
            // becomes 0, 8 stays 8. The DELETE must run before the ivop UPDATE. Its subquery picks
            // positions by status 6 or lower, and once every position is set to 0 it would also
            // delete goods receipts of positions that had a higher status.
            _SqlSetzeAufErledigt =
@"
UPDATE dbo.ivok 
   SET ivok_erledigt = 1, 
       ivok_status = CASE WHEN ivok_status <= 6 THEN 0 ELSE ivok_status END
 WHERE ivok_mandant  = @Mandant
   AND ivok_key_ivod = @KeyIvod
   AND ivok_key_ivok = @KeyIvok

DELETE FROM dbo.wezi 
 WHERE wezi_mandant = @Mandant
   AND wezi_key_ivop IN (SELECT ivop_key_ivop 
                           FROM dbo.ivop 
                          WHERE ivop_mandant = wezi_mandant AND ivop_key_ivod = wezi_key_ivod AND ivop_key_ivok = wezi_key_ivok AND ivop_status <= 6)
   AND wezi_key_ivod = @KeyIvod
   AND wezi_key_ivok = @KeyIvok

UPDATE dbo.ivop 
   SET ivop_status = 0
 WHERE ivop_mandant  = @Mandant
   AND ivop_key_ivod = @KeyIvod
   AND ivop_key_ivok = @KeyIvok";
        }

        #region IInvRechnungskopfMapper-Implementierung:
        /// <summary>
        /// Holt alle Objekte aus der Datenbank entsprechend des gesetzten Filter (<paramref name="filterkriterien"/>).
        /// </summary>
        /// <param name="serverParameter">Mandant- und Userinformationen.</param>
        /// <param name="filterkriterien">Zusätzliche Filterkreiterien zur Suche nach Objekten.</param>
        /// <returns>Alle Objekte, die den Filterkriterien entsprechen.</returns>
        public override ObservableCollection<InvRechnungskopf> HoleAlleFuerFilter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            _PruefeParameter(serverParameter, filterkriterien);
            // The creator must build the join from this filter before the placeholder is replaced.
            _ErstellePlatzhalter(serverParameter, filterkriterien);
            _ErsetzeDiePlatzhalterInSelectStatement();
            // The base fetch uses the freshly replaced _SqlSelectAlle, so it must come last.
            return base.HoleAlleFuerFilter(serverParameter, filterkriterien);
        }

        /// <summary>
        /// Setzt die Rechnung auf erledigt.
        /// </summary>
        /// <param name="serverParameter">Mandant- und Userinformationen.</param>
        /// <param name="keyIvod">Der Schlüssel der Bestellung</param>
        /// <param name="keyIvok">Der Schlüssel des Rechnungskopfes</param>
        public FehlerObjekt SetzeAufErledigt(ServerParameter serverParameter, int keyIvod, short keyIvok)
        {
            // Built outside the try, so a null serverParameter throws from the Mandant access
            // instead of being logged.
            IDataParameter[] parameterListe = _ErstelleParameterListe(serverParameter, keyIvod, keyIvok);
            try
            {
                Abfragen.FuehreStatementAus(serverParameter, _SqlSetzeAufErledigt, parameterListe, CommandType.Text);
            }
            catch (Exception ex)
            {
                // The exception text is logged and returned; the caller gets no exception.
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(serverParameter, new FehlerObjekt(ex.ToString()));
            }
            // Success is signalled by a FehlerObjekt created without a message.
            return new FehlerObjekt();
        }

        protected IDataParameter[] _ErstelleParameterListe(ServerParameter serverParameter, int keyIvod, short keyIvok)
        {
            return new [] { 
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@KeyIvod", keyIvod), 
                Abfragen.ErzeugeParameter("@KeyIvok", keyIvok) 
            };
        }

        /// <summary>
        /// Setzt alle Rechnungen aus der gefilterten Ansicht zurück.
        /// </summary>
        /// <param name="serverParameter">Mandant- und Userinformationen.</param>
        /// <param name="filter">Die zu verwendenden Filterkriterien als Liste.</param>
        /// <returns>Ein Fehlerobjekt, sofern ein Fehler auftritt.</returns>
        public FehlerObjekt SetzeZurueck(ServerParameter serverParameter, List<Filterkriterium> filter)
        {
            // A null or empty filter is refused, because the reset statement would otherwise clear
            // the done flag on every invoice of the mandant.
            if(filter == null || !filter.Any())
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(serverParameter, new FehlerObjekt("Kein Filter vorhanden."));
            }
            // Fills _FilterWandler, whose parameter list and conditions the next two steps read,
            // so it must run first.
            _WandleFilterkriterien(serverParameter, filter);
            IDataParameter[] parameterListe = Abfragen.ErzeugeParameterAus(_FilterWandler.Parameterliste);
            string sqlStatement = _ErgaenzeStatementUmFilter(_SqlSetzeZurueck);
            try
            {
                Abfragen.FuehreStatementAus(serverParameter, sqlStatement, parameterListe, CommandType.Text);
            }
            catch (Exception ex)
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(serverParameter, new FehlerObjekt(ex.ToString()));
            }
            return new FehlerObjekt();
        }
        #endregion
  
        /// <summary>
        /// Throws ArgumentNullException for a null filter list; an empty list passes here, unlike
        /// in SetzeZurueck.
        /// </summary>
        private void _PruefeParameter(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
        {
            _PruefeServerParameter(serverParameter);
            if (filterkriterien == null) { throw new ArgumentNullException("filterkriterien"); }
        }

        private void _ErsetzeDiePlatzhalterInSelectStatement()
        {
            // Replace changes the stored statement itself, so the statement is defined anew
            // first: each call gets the join of its own filter.
            _Initialisiere();
            _SqlSelectAlle = _SqlSelectAlle.Replace("<<PlatzhalterJoin>>", _SqlErsteller.PlatzhalterJoin);
        }
        
        /// <summary>
        /// Hands the parameters and filter to the SQL creator, which afterwards supplies
        /// PlatzhalterJoin.
        /// </summary>
        private void _ErstellePlatzhalter(ServerParameter parameter, IList<Filterkriterium> filter)
        {
            _SqlErsteller.Erstelle(parameter, filter);
        }
    }
}
