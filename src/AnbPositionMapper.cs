/*
 * Reads purchase-order positions from the database into AnbPosition objects and writes order
 * status, receipt-header fields, DesAdv status and checked marks back. Each read path first makes
 * sure a statement factory exists, then gets a SQL template from it and fills its double-angle
 * placeholders with filters from _FilterErsteller. It builds matching parameters with
 * _ParameterErsteller and runs the result through the base mapper. The base mapper then calls
 * _LiesDatenInListeAus, which turns each row into a position with one size and merges rows that
 * share key fields into a single position. It also caps the number of distinct positions and
 * recomputes sums.
 */
using ElvoNex.Datenzugriff.Artikelverwaltung;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.ExtensionMethoden;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Fehler;
using GlobaleDefinitionen;
using GlobaleDefinitionen.ANB;
using GlobaleDefinitionen.Enums;
using GlobaleDefinitionen.Extensions;
using GlobaleDefinitionen.ExtensionMethods;
using Implementationen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace ElvoNex.Datenzugriff
{
    public class AnbPositionMapper : DatenMapper<AnbPosition>, IAnbPositionMapper
    {
        /// <summary>
        /// Builds the SQL filter fragments for the reads; the parameter builder is also handed this
        /// instance in the constructor.
        /// </summary>
        private readonly IAnbPositionsMapperFilterErsteller _FilterErsteller;
        private readonly IAnbPositionsParameterErsteller _ParameterErsteller;
        private readonly IAnbGeprueftStatusAktualisierer _GeprueftStatusAktualisierer;

        /// <summary>
        /// Either injected through the four-argument constructor or created lazily by
        /// _ErstelleStatementFabrik on the first read or wkop update. A value that is already set
        /// is never replaced.
        /// </summary>
        private IAnbPositionsMapperStatementFabrik _StatementFabrik;

        /// <summary>
        /// Number of distinct positions seen during one read, including the one that exceeded the
        /// limit; reset at the start of each _LiesDatenInListeAus.
        /// </summary>
        private int _AnzahlAnbPositionen;

        #region Sql-Statements
        private string _SqlSetzeStatusAufErledigt;
        /// <summary>
        /// The single size of the row currently being merged. _FuegePositionHinzu sets it before
        /// the _Ist...Doppelt checks, which read it instead of taking it as an argument.
        /// </summary>
        private AnbPositionGroesse _NeueGroesse;
        private string _SqlUpdateBestellstatus;
        private string _SqlUpdateWkopLieferscheinRechnungsNummer;
        /// <summary>
        /// Kept from InitialisiereMapper so _ErstelleStatementFabrik can pass it to
        /// DatenMapperFabrik later.
        /// </summary>
        private IDbZugriff _DbZugriff;

        #endregion

        /// <summary>
        /// Upper bound on distinct positions per read. _MaximaleAnzahlErreicht compares with a
        /// strict greater-than, so 500 positions are kept and the 501st stops the read.
        /// </summary>
        public int MaximaleAnzahlAnbPositionen => 500;

        public AnbPositionMapper()
            : this(new AnbPositionsMapperFilterErsteller(), new AnbPositionsParameterErsteller(), new AnbGeprueftStatusAktualisierer())
        {

        }

        public AnbPositionMapper(
            IAnbPositionsMapperFilterErsteller filterErsteller,
            IAnbPositionsParameterErsteller parameterErsteller,
            IAnbGeprueftStatusAktualisierer geprueftStatusAktualisierer)
        {
            _FilterErsteller = filterErsteller;
            _ParameterErsteller = parameterErsteller;
            // Wires the parameter builder to the base class's Abfragen and to the same filter
            // builder the reads use, so both share one filter state.
            _ParameterErsteller.Initialiisere(Abfragen, _FilterErsteller);
            _GeprueftStatusAktualisierer = geprueftStatusAktualisierer;
        }

        public AnbPositionMapper(
            IAnbPositionsMapperStatementFabrik statementFabrik,
            IAnbPositionsMapperFilterErsteller filterErsteller,
            IAnbPositionsParameterErsteller parameterErsteller,
            IAnbGeprueftStatusAktualisierer geprueftStatusAktualisierer)
            : this(filterErsteller, parameterErsteller, geprueftStatusAktualisierer)
        {
            // With an injected factory, _ErstelleStatementFabrik returns at once and no factory is
            // looked up from DatenMapperFabrik.
            _StatementFabrik = statementFabrik;
        }

        public override void InitialisiereMapper(IDbZugriff dbZugriff)
        {
            // Stored before the base call so a later lazy factory creation has the database
            // access; a read before this call would pass a null access to the factory lookup.
            _DbZugriff = dbZugriff;
            base.InitialisiereMapper(dbZugriff);
        }

        public ObservableCollection<AnbPosition> HoleAlleAnbPositionenFuer(ServerParameter parameter, AnbAuftragsauswahlFilterParameter filter)
        {
            _ErstelleStatementFabrik(parameter);

            // The filter builder must be initialised with this filter before any Erstelle...Filter
            // call, because those calls read the state set here.
            _FilterErsteller.Initialisiere(filter, parameter.IposVedes);
            var artikelFilter = _FilterErsteller.ErstelleArtikelFilter();
            var weFilter = _FilterErsteller.ErstelleWeFilter();
            var disposFilter = _FilterErsteller.ErstelleDispoFilter();
            var desAdvFilter = _FilterErsteller.ErstelleDesAdvFilter();

            // AlleArtikelAnzeigen picks the template variant with article data; KeyDisposaison
            // greater than zero then picks the disposition-specific template. For example,
            // KeyDisposaison 0 with AlleArtikelAnzeigen true uses
            // HoleAnbPositionenStatementFuer(AlleAnbPositionenMitArtikel).
            var statementTyp = filter.AlleArtikelAnzeigen ? AnbPositionsMapperStatementTyp.AlleAnbPositionenMitArtikel : AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneArtikel;
            var parameterListe = _ParameterErsteller.ErstelleFuer(parameter, filter);
            var statement = filter.KeyDisposaison > 0
                ? _StatementFabrik.HoleAnbPositionenStatementMitDisposaisonFuer(statementTyp)
                : _StatementFabrik.HoleAnbPositionenStatementFuer(statementTyp);
            // Every placeholder any template may contain is replaced, so no token reaches the
            // server. Placeholders this lookup does not use become empty text. The temp-table and
            // join fragments are only inserted when their flag holds: the DesAdv temp table needs
            // NurOffeneDesAdvAnzeigen, the attribute join for filtering needs IposVedes plus a
            // non-blank Bestellnummer, and the display join and VedesLieferantenAnr column need
            // IposVedes alone.
            statement = statement
                .Replace("<<filterWe>>", weFilter)
                .Replace("<<filterDispo>>", disposFilter)
                .Replace("<<filterArtikel>>", artikelFilter)
                .Replace("<<filterDesAdv>>", desAdvFilter)

                .Replace("<<AnbFilterWareneingang>>", "")
                .Replace("<<AnbFilterOffenenDispos>>", "")
                .Replace("<<DadpWpagJoin>>", "")
                .Replace("<<TmpDadp>>", filter.NurOffeneDesAdvAnzeigen ? _StatementFabrik.TempDadp : string.Empty)
                .Replace("<<TempDadpJoin>>", filter.NurOffeneDesAdvAnzeigen ? _StatementFabrik.TempDadpJoin : string.Empty)
                .Replace("<<TempAttrJoin>>", parameter.IposVedes && !string.IsNullOrWhiteSpace(filter.Bestellnummer) ? _StatementFabrik.TempAttrJoin : string.Empty)
                .Replace("<<TempAttrJoinFuerAnzeige>>", parameter.IposVedes ? _StatementFabrik.TempAttrJoinFuerAnzeige : string.Empty)
                .Replace("<<VedesLieferantenAnr>>", parameter.IposVedes ? _StatementFabrik.VedesLieferantenAnr : string.Empty)
                ;

            return _FuehreSqlStatementAus(parameter, parameterListe, statement);
        }

        public ObservableCollection<AnbPosition> HoleAlleAnbPositionenFuer(
            ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen)
        {
            _ErstelleStatementFabrik(parameter);

            // Filters are built from the selected positions' order numbers and go into the Anb
            // placeholders through _ErstelleStatement, which also inserts the DadpWpagJoin
            // fragment.
            var anbFilterOffenenDispos = _FilterErsteller.ErstelleAnbFilterOffenenDisposNachBestellnummer(positionen);
            var anbFilterWareneingang = _FilterErsteller.ErstelleAnbFilterWareneingangNachBestellnummer(positionen);
            var parameterListe = _ParameterErsteller.ErstelleFuer(parameter, positionen);

            string statement = _ErstelleStatement(
                AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneArtikelFuerUpdate,
                anbFilterOffenenDispos,
                anbFilterWareneingang);

            return _FuehreSqlStatementAus(parameter, parameterListe, statement);
        }

        public ObservableCollection<AnbPosition> HoleAlleAnbPositionenOhneAuftragFuer(
            ServerParameter parameter,
            IList<AnbAusgewaehltePosition> positionen)
        {
            _ErstelleStatementFabrik(parameter);

            // Same shape as the order-number lookup, but the selected positions are matched by
            // goods-receipt number because they have no order behind them.
            string anbFilterOffenenDispos = _FilterErsteller.ErstelleAnbFilterOffenenDisposNachWeNummer(positionen);
            string anbFilterWareneingang = _FilterErsteller.ErstelleAnbFilterWareneingangNachWeNummer(positionen);

            IDataParameter[] parameterListe = _ParameterErsteller.ErstelleFuerPostionenOhneAuftrag(parameter, positionen);

            string statement = _ErstelleStatement(
                AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneAuftrag,
                anbFilterOffenenDispos,
                anbFilterWareneingang);

            return _FuehreSqlStatementAus(parameter, parameterListe, statement);
        }

        public ObservableCollection<AnbPosition> HoleAlleAnbPositionenDesAdvFuer(
            ServerParameter parameter,
            IList<AnbAusgewaehltePosition> positionen)
        {
            _ErstelleStatementFabrik(parameter);

            string anbPositionenDesAdvFilter = _FilterErsteller.ErstelleAnbPositionenDesAdvFilter(positionen);

            IDataParameter[] parameterListe = _ParameterErsteller.ErstelleFuerDesAdv(parameter, positionen);

            string statement =
                _StatementFabrik.HoleAnbPositionenStatementFuer(
                    AnbPositionsMapperStatementTyp.AlleAnbPositionenOhneAuftragUpdateDesAdv);

            // The one DesAdv filter fills the DesAdv, goods-receipt and open-disposition
            // placeholders alike, so every part of the template is restricted to the selected
            // DesAdv positions. All joins and temp tables are left out.
            statement = statement.Replace("<<filterWe>>", "")
                .Replace("<<filterDispo>>", "")
                .Replace("<<filterArtikel>>", "")
                .Replace("<<filterDesAdv>>", anbPositionenDesAdvFilter)
                .Replace("<<AnbFilterWareneingang>>", anbPositionenDesAdvFilter)
                .Replace("<<AnbFilterOffenenDispos>>", anbPositionenDesAdvFilter)
                .Replace("<<DadpWpagJoin>>", "")
                .Replace("<<TmpDadp>>", string.Empty)
                .Replace("<<TempDadpJoin>>", string.Empty)
                .Replace("<<TempAttrJoin>>", string.Empty)
                .Replace("<<TempAttrJoinFuerAnzeige>>", string.Empty)
                .Replace("<<VedesLieferantenAnr>>", string.Empty);

            return _FuehreSqlStatementAus(parameter, parameterListe, statement);
        }
        /// <summary>
        /// The updater is re-initialised with Abfragen on every call and then works through the
        /// list in blocks. The same list instance passed in is returned.
        /// </summary>
        public IList<BpagParameter> AktualisiereGeprueft(ServerParameter serverParameter, IList<BpagParameter> parameterListe)
        {
            _GeprueftStatusAktualisierer.Initialisiere(Abfragen);
            _GeprueftStatusAktualisierer.AktualisiereBlockweise(serverParameter, parameterListe);
            return parameterListe;
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Sets dadp_status to 7 for one Mandant. The text ends with the Mandant condition so
            // that _ErgaenzeStatementUmFilter in AktualisiereStatus can add the converted filter
            // conditions after it.
            _SqlSetzeStatusAufErledigt = @"
UPDATE dbo.dadp 
   SET dadp_status = 7,
       dadp_editor = @Editor,
       dadp_editdat = GETDATE()
 WHERE dadp_mandant = @Mandant ";

            // Sets the receipt status of order head, order article and order size rows in one
            // transaction. Only rows whose statusWE is still 0 are touched, so orders already in
            // another status keep it. The <<Liste>> placeholder appears three times and
            // String.Replace fills all of them.
            _SqlUpdateBestellstatus = @"
BEGIN TRANSACTION

UPDATE dbo.BKOP
  SET bkop_statusWE    = @Status,
      bkop_bestellt    = GETDATE(),
      bkop_editor      = @Editor,
      bkop_editdat     = GETDATE()
WHERE bkop_mandant = @Mandant
   AND bkop_statusWE = 0
   AND bkop_bestnr IN (<<Liste>>)

UPDATE dbo.BPAR
   SET bpar_statusWE    = @Status,
       bpar_editor      = @Editor,
       bpar_editdat     = GETDATE()
WHERE bpar_mandant = @Mandant
    AND bpar_statusWE = 0
    AND bpar_bestnr IN (<<Liste>>)

UPDATE dbo.BPAG
   SET bpag_statusWE    = @Status,
       bpag_editdat     = GETDATE()
WHERE bpag_mandant = @Mandant
    AND bpag_statusWE = 0
    AND bpag_bestnr IN (<<Liste>>)

COMMIT TRANSACTION
";

            // <<Liste>> takes the comma-joined wkop keys. AktualisiereWkopDaten may swap each
            // @-parameter for its own column name, so that column is written back unchanged.
            _SqlUpdateWkopLieferscheinRechnungsNummer = @"
UPDATE dbo.wkop
SET wkop_lieferschein_lief = @LsNummer,
wkop_rechn_nr = @ReNummer,
wkop_Rechn_dat = @ReDatum
WHERE wkop_key_wkop IN (<<Liste>>) AND wkop_mandant = @Mandant";
        }

        public FehlerObjekt AktualisiereBestellstatus(ServerParameter serverParameter, List<int> bestellNummern, byte status)
        {
            // A fresh error object for this call; it is what the method returns after the
            // statement has run.
            AktuelleFehlermeldungen = new FehlerObjekt();

            // The order numbers are joined with commas and placed into the IN lists as text. For
            // example, [101, 102] becomes "101,102".
            string parameterlisteBestellNummern = string.Join(",", bestellNummern);

            List<IDataParameter> parameterListe = new List<IDataParameter>()
                {
                    Abfragen.ErzeugeParameter("@Status", status),
                    Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
                    Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
                };

            string statement = _SqlUpdateBestellstatus.Replace("<<Liste>>", parameterlisteBestellNummern);

            _FuehreSqlStatementAus(serverParameter, parameterListe.ToArray(), statement);

            return AktuelleFehlermeldungen;
        }

        public FehlerObjekt AktualisiereWkopDaten(
            ServerParameter serverParameter,
            IList<int> wkopListe,
            string lieferscheinNummer,
            string rechnungsNummer,
            DateTime? rechnungsDatum)
        {
            // Nothing is run when there are no wkop keys or no field to set; the empty error
            // object then reports no error.
            if (!_PruefeWareneingangDate(wkopListe, lieferscheinNummer, rechnungsNummer, rechnungsDatum))
            {
                return new FehlerObjekt();
            }

            _ErstelleStatementFabrik(serverParameter);
            AktuelleFehlermeldungen = new FehlerObjekt();

            string statement = _SqlUpdateWkopLieferscheinRechnungsNummer;
            // Each missing value turns its SET clause into a self-assignment. A null delivery-note
            // number, for example, gives "wkop_lieferschein_lief = wkop_lieferschein_lief", so
            // only the supplied fields change.
            if (string.IsNullOrEmpty(lieferscheinNummer))
            {
                statement = statement.Replace("@LsNummer", "wkop_lieferschein_lief");
            }
            if (string.IsNullOrEmpty(rechnungsNummer))
            {
                statement = statement.Replace("@ReNummer", "wkop_rechn_nr");
            }
            if (!rechnungsDatum.HasValue)
            {
                statement = statement.Replace("@ReDatum", "wkop_Rechn_dat");
            }

            string parameterlisteWkopListe = string.Join(", ", wkopListe);

            List<IDataParameter> parameterListe;
            // All four parameters are always created, even for values that were swapped out of the
            // statement above. The invoice date has its time set to the start of the day before it
            // is stored.
            parameterListe = new List<IDataParameter>
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@LsNummer", lieferscheinNummer),
                Abfragen.ErzeugeParameter("@ReNummer", rechnungsNummer),
                Abfragen.ErzeugeParameter("@ReDatum", rechnungsDatum?.SetzeZeitAufTagesAnfang())
            };

            statement = statement.Replace("<<Liste>>", parameterlisteWkopListe);

            _FuehreSqlStatementAus(serverParameter, parameterListe.ToArray(), statement);

            return AktuelleFehlermeldungen;
        }

        /// <summary>
        /// True only when there is at least one wkop key and at least one of delivery-note number,
        /// invoice number or invoice date is set.
        /// </summary>
        private bool _PruefeWareneingangDate(IList<int> wkopListe, string lieferscheinNummer, string rechnungsNummer, DateTime? rechnungsDatum)
        {
            if (wkopListe == null || !wkopListe.Any())
            {
                return false;
            }

            return !string.IsNullOrEmpty(lieferscheinNummer)
                   || !string.IsNullOrEmpty(rechnungsNummer)
                   || rechnungsDatum.HasValue;
        }

        public FehlerObjekt AktualisiereStatus(ServerParameter parameter, IList<Filterkriterium> filter)
        {
            // A null or empty filter list is refused with a logged error object and the status
            // update is not run.
            if (filter == null || !filter.Any())
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(
                    parameter, new FehlerObjekt("Kein Filter vorhanden.", null, FehlerNummer.NichtSpezifiziert));
            }

            // The conversion fills _FilterWandler.Parameterliste, which is read next; the call
            // must come before that read.
            _WandleFilterkriterien(parameter, filter);

            var parameterliste = _FilterWandler.Parameterliste;
            // @Editor is added by hand because the filter conversion only yields the filter's own
            // parameters.
            parameterliste.Add("@Editor", parameter.Editor);
            IDataParameter[] parameterArray = Abfragen.ErzeugeParameterAus(parameterliste);
            string statement = _ErgaenzeStatementUmFilter(_SqlSetzeStatusAufErledigt);

            // Failures from this update are logged and returned as an error object holding the
            // exception text instead of being thrown to the caller.
            try
            {
                Abfragen.FuehreStatementAus(parameter, statement, parameterArray, CommandType.Text);
            }
            catch (Exception ex)
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(
                    parameter, new FehlerObjekt(ex.ToString(), null, FehlerNummer.NichtSpezifiziert));
            }

            return new FehlerObjekt();
        }

        /// <summary>
        /// Shared by the two update lookups. The display filters are emptied, the caller's filters
        /// go into the Anb placeholders, and the factory's DadpWpagJoin fragment is inserted;
        /// DesAdv and attribute fragments are left out.
        /// </summary>
        private string _ErstelleStatement(AnbPositionsMapperStatementTyp mappertyp, string disposFilter, string weFilter)
        {
            var statement = _StatementFabrik.HoleAnbPositionenStatementFuer(mappertyp);
            var dadpWpagJoin = _StatementFabrik.DadpWpagJoin;

            statement = statement.Replace("<<filterWe>>", "")
                .Replace("<<filterDispo>>", "")
                .Replace("<<filterArtikel>>", "")
                .Replace("<<filterDesAdv>>", "")
                .Replace("<<AnbFilterWareneingang>>", weFilter)
                .Replace("<<AnbFilterOffenenDispos>>", disposFilter)
                .Replace("<<DadpWpagJoin>>", dadpWpagJoin)
                .Replace("<<TmpDadp>>", string.Empty)
                .Replace("<<TempDadpJoin>>", string.Empty)
                .Replace("<<TempAttrJoin>>", string.Empty)
                .Replace("<<TempAttrJoinFuerAnzeige>>", string.Empty)
                .Replace("<<VedesLieferantenAnr>>", string.Empty);

            return statement;
        }

        /// <summary>
        /// Rows come in per size. Rows with the same key fields are merged into one position, and
        /// reading stops once a new position would exceed the limit.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<AnbPosition> ergebnisliste)
        {
            _AnzahlAnbPositionen = 0;

            while (reader.Read())
            {
                _FuegePositionHinzu(reader, ergebnisliste);

                // Checked after each row so the reader is left as soon as _FuegePositionHinzu has
                // seen the position beyond the limit.
                if (_MaximaleAnzahlErreicht())
                {
                    break;
                }
            }

            // Sums are recomputed after the loop because merged rows appended sizes to positions
            // whose sums were first computed from a single size.
            _BerechneAlleSummen(ergebnisliste);
        }

        private void _BerechneAlleSummen(IEnumerable<AnbPosition> ergebnisliste)
        {
            foreach (var anbPosition in ergebnisliste)
            {
                anbPosition.BerechneSummen();
            }
        }

        /// <summary>
        /// The row's position always carries exactly one size. A new key combination adds the
        /// position, unless it is the one beyond the limit, which is counted but dropped. A known
        /// combination appends the size to the existing position after zeroing quantities that are
        /// already counted there.
        /// </summary>
        private void _FuegePositionHinzu(IDataReader reader, IList<AnbPosition> ergebnisliste)
        {
            AnbPosition position = ErzeugeUndAktualisiereDatenObjektAus(reader);
            AnbPosition anbPosition = _ErmittleExistierendeArtikelposition(ergebnisliste, position);

            if (anbPosition == null)
            {
                // Only new positions are counted, so merged rows never count toward the limit. For
                // example, the 501st distinct key set raises the counter to 501 and is not added.
                _AnzahlAnbPositionen++;

                if (_MaximaleAnzahlErreicht())
                {
                    return;
                }

                ergebnisliste.Add(position);

                return;
            }

            _NeueGroesse = position.Groessen.FirstOrDefault();

            if (_NeueGroesse == null)
            {
                return;
            }

            // The same goods-receipt size and DesAdv keys are already present, so the receipt
            // quantity would be counted twice; it is set to 0.
            if (_IstWareneingangDoppelt(anbPosition))
            {
                _NeueGroesse.WeMenge = 0;
            }

            // The same order size (PosRef) is already present. When the new row carries DesAdv
            // keys, its open, ordered and delivery quantities are first added to that size, and
            // only then zeroed here. For example, existing Offen 4 plus new Offen 2 gives 6 on the
            // existing size and 0 on the new one. Swapping these steps would move zeros.
            if (_IstDispoDoppelt(anbPosition))
            {
                if (_NeueGroesse.KeyDadk > 0 && _NeueGroesse.KeyDadp > 0)
                {
                    _UebernimmtOffeUndDipoMenge(anbPosition, _NeueGroesse);
                }

                _NeueGroesse.GdMenge = 0;
                _NeueGroesse.Offen = 0;
                _NeueGroesse.LieferMenge = 0;
            }

            // The same DesAdv line is already present, so its DesAdv and delivery quantities are
            // dropped from the new size.
            if (_IstDesAdvDoppelt(anbPosition))
            {
                _NeueGroesse.DesAdvMenge = 0;
                _NeueGroesse.LieferMenge = 0;
            }

            // The zeroed size is still appended, so its other data such as receipt keys and size
            // text stays on the position.
            anbPosition.Groessen.AddRange(position.Groessen);
        }

        /// <summary>
        /// Adds onto the first existing size with the same PosRef; if there is none, nothing
        /// changes.
        /// </summary>
        private void _UebernimmtOffeUndDipoMenge(AnbPosition position, AnbPositionGroesse groesse)
        {
            AnbPositionGroesse positionGroesse = position.Groessen.FirstOrDefault(x => x.PosRef == groesse.PosRef);

            if (positionGroesse == null)
            {
                return;
            }

            positionGroesse.Offen += groesse.Offen;
            positionGroesse.GdMenge += groesse.GdMenge;
            positionGroesse.LieferMenge += groesse.LieferMenge;
        }

        /// <summary>
        /// Matches on receipt line plus both DesAdv keys, so one receipt line seen with different
        /// DesAdv lines counts as distinct.
        /// </summary>
        private bool _IstWareneingangDoppelt(AnbPosition position)
        {
            return position.Groessen.Any(x => x.KeyWpag == _NeueGroesse.KeyWpag
                && x.KeyDadk == _NeueGroesse.KeyDadk
                && x.KeyDadp == _NeueGroesse.KeyDadp);
        }

        private bool _IstDispoDoppelt(AnbPosition position)
        {
            return position.Groessen.Any(x => x.PosRef == _NeueGroesse.PosRef);
        }

        private bool _IstDesAdvDoppelt(AnbPosition position)
        {
            return position.Groessen.Any(x => x.KeyDadk == _NeueGroesse.KeyDadk
                && x.KeyDadp == _NeueGroesse.KeyDadp);
        }

        /// <summary>
        /// Strict comparison: the limit is reached only by the position after the 500th.
        /// </summary>
        private bool _MaximaleAnzahlErreicht()
        {
            return _AnzahlAnbPositionen > MaximaleAnzahlAnbPositionen;
        }

        /// <summary>
        /// Identity of a position across rows: Mandant, order number, running number, article and
        /// variant keys, branch, receipt head, DesAdv numbers, distribution and akez key. Any
        /// difference starts a new position.
        /// </summary>
        private AnbPosition _ErmittleExistierendeArtikelposition(IEnumerable<AnbPosition> ergebnisliste, AnbPosition position)
        {
            return ergebnisliste.FirstOrDefault(x => x.Mandant.Equals(position.Mandant)
                && x.BestellNr.Equals(position.BestellNr)
                && x.LfdNr.Equals(position.LfdNr)
                && x.KeyAgru.Equals(position.KeyAgru)
                && x.KeyAaus.Equals(position.KeyAaus)
                && x.KeyFili.Equals(position.KeyFili)
                && x.KeyWkop.Equals(position.KeyWkop)
                && x.Versandnummer.Equals(position.Versandnummer)
                && x.Referenznummer.Equals(position.Referenznummer)
                && x.Paketnummer.Equals(position.Paketnummer)
                && x.KeyVert.Equals(position.KeyVert)
                && x.KeyAkez.Equals(position.KeyAkez));
        }

        /// <summary>
        /// The Geprueft comparison below maps the stored sentinel date to null, so only real check
        /// dates reach the position. Beig null becomes an empty string, and the receipt date loses
        /// its time part.
        /// </summary>
        public override AnbPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            AnbPosition position = new AnbPosition
            {
                BestellNr = _ErmittleWert<int>(datensatz, "bpag_bestnr"),
                LfdNr = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),

                KeyAgru = _ErmittleWert<int>(datensatz, "agru_key_agru"),
                KeyAaus = _ErmittleWert<byte>(datensatz, "aaus_key_aaus"),

                IdentNr = _ErmittleWert<int>(datensatz, "agru_matchcode"),
                Artikelnummer = _ErmittleWert<string>(datensatz, "agru_anr"),

                Hersteller = _ErmittleWert<string>(datensatz, "hersteller"),
                KeyHerst = _ErmittleWert<int>(datensatz, "keyHerst"),
                Herstellerartikelnummer = _ErmittleWert<string>(datensatz, "aaus_lianr"),

                Lieferant = _ErmittleWert<string>(datensatz, "lieferant"),
                KeyLief = _ErmittleWert<int>(datensatz, "keyLief"),
                Lieferantenartikelnummer = _ErmittleWert<string>(datensatz, "aaus_ordernr"),

                Modell = _ErmittleWert<string>(datensatz, "agru_libez"),
                Farbe = _ErmittleWert<string>(datensatz, "farb_bez"),
                Saison = _ErmittleWert<string>(datensatz, "sais_bez"),
                Weite = _ErmittleWert<string>(datensatz, "weit_bez"),
                Handelsmarke = _ErmittleWert<string>(datensatz, "trmk_Bez"),
                EdiArtikel = _ErmittleWert<bool>(datensatz, "agru_edi_artikel"),

                EigeneAuftragsnummer = _ErmittleWert<string>(datensatz, "bkop_auftragsnr"),
                Bemerkungsfeld = _ErmittleWert<string>(datensatz, "bkop_memo"),
                Bemerkung = _ErmittleWert<string>(datensatz, "agru_memo"),

                Lieferantenauftragsnummer = _ErmittleWert<string>(datensatz, "bkop_auftrag_lief"),
                Lieferscheinnummer = _ErmittleWert<string>(datensatz, "lieferschein"),
                Liefertermin = _ErmittleWert<DateTime>(datensatz, "bpag_liefzeit"),
                Wareneingangsdatum = _ErmittleWert<DateTime>(datensatz, "eingangsdatum").Date,

                Filiale = _ErmittleWert<string>(datensatz, "fili_kurz"),
                KeyFili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                EkNettoEinzelpreis = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                EkBruttoEinzelpreis = _ErmittleWert<decimal>(datensatz, "bpag_ek_brutto"),
                Bestellstatus = ((StatusTexte)_ErmittleWert<byte>(datensatz, "bpar_statuswe")).GetText(),

                Bildname = _ErmittleWert<string>(datensatz, "aaus_bild_name"),

                Groessen = _TrageGroessenEinAus(datensatz),
                Rechnungsnummer = _ErmittleWert<string>(datensatz, "wkop_Rechn_Nr"),

                Valuta = _ErmittleWert<int>(datensatz, "bpar_Valuta"),
                Kurs = _ErmittleWert<decimal>(datensatz, "bpar_kurs"),
                Waehrung = _ErmittleWert<string>(datensatz, "bpar_waer"),

                Beig = _ErmittleWert<string>(datensatz, "Beig") ?? string.Empty,
                KeySaison = _ErmittleWert<short>(datensatz, "sais_key_saison"),
                KeyWkop = _ErmittleWert<int>(datensatz, "wpag_key_wkop"),
                KeyWpar = _ErmittleWert<short>(datensatz, "wpag_key_wpar"),
                KeyWpag = _ErmittleWert<int>(datensatz, "wpag_key_wpag"),

                Paketnummer = _ErmittleWert<string>(datensatz, "dadp_paketnummer"),
                Versandnummer = _ErmittleWert<string>(datensatz, "dadp_lieferscheinnummer"),
                Referenznummer = _ErmittleWert<string>(datensatz, "dadp_referenznummer"),
                DesAdvStatus = _ErmittleWert<byte>(datensatz, "dadp_status"),

                RechnungsDatum = _ErmittleWert<DateTime>(datensatz, "RechnungsDatum"),

                KeyVert = _ErmittleWert<int?>(datensatz, "key_vert"),
                KeyAkez = _ErmittleWert<int?>(datensatz, "bpag_key_akez"),
                Geprueft = _ErmittleWert<DateTime?>(datensatz, "bpag_geprueft") == DateTime.Parse("01.01.1900")
                    ? (DateTime?)null : _ErmittleWert<DateTime?>(datensatz, "bpag_geprueft"),

                AuftragsSaison = _ErmittleWert<string>(datensatz, "AuftragsSaison"),
                KeyAuftragsSaison = _ErmittleWert<short>(datensatz, "KeyAuftragsSaison"),

                Verteilung = _ErmittleWert<string>(datensatz, "vert_bez"),

                KeyFiliLieferort = _ErmittleWert<int?>(datensatz, "bkop_key_fili_Lieferort"),
                Warengruppe = _ErmittleWert<string>(datensatz, "agru_warengrp"),

                VedesLieferantenAnr = _ErmittleWert<string>(datensatz, "attr_vedes_lieferantenanr"),
            };

            // Sums are computed once here for the single-size position; the DesAdv check below
            // reads the DesAdvMenge they produce.
            position.BerechneSummen();

            // With no DesAdv quantity the delivery note from the query is kept. Otherwise the
            // DesAdv reference number wins, then the shipment number. If both are blank, the
            // queried delivery note stays.
            if (position.DesAdvMenge == 0)
            {
                return position;
            }

            if (!string.IsNullOrWhiteSpace(position.Referenznummer))
            {
                position.Lieferscheinnummer = position.Referenznummer;
                return position;
            }

            if (!string.IsNullOrWhiteSpace(position.Versandnummer))
            {
                position.Lieferscheinnummer = position.Versandnummer;
            }

            return position;
        }

        /// <summary>
        /// Builds the row's one size. OffeneDispoMenge is ordered minus received quantity. The
        /// quantity columns are read as decimal and cast to int, so fractional parts are cut off.
        /// </summary>
        private IList<AnbPositionGroesse> _TrageGroessenEinAus(IDataRecord datensatz)
        {
            int wpagMenge = _ErmittleWert<int>(datensatz, "wpag_Menge");
            _ErmittleWert<int>(datensatz, "bpag_bestnr");

            AnbPositionGroesse anbPositionGroesse = new AnbPositionGroesse
            {
                PosRef = _ErmittleWert<byte>(datensatz, "bpag_pos_ref"),
                GdMenge = (int)_ErmittleWert<decimal>(datensatz, "bpag_menge"),
                Menge = (int)_ErmittleWert<decimal>(datensatz, "bpag_menge"),
                WeMenge = (int)_ErmittleWert<decimal>(datensatz, "bpag_eing_menge"),

                EkNetto = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                EkBrutto = _ErmittleWert<decimal>(datensatz, "bpag_ek_brutto"),
                EkKosten = _ErmittleWert<decimal>(datensatz, "bpag_ek_kosten"),
                VkWert = _ErmittleWert<decimal>(datensatz, "bpag_vk_soll_brutto"),
                Groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),

                VkAkt = _ErmittleWert<decimal>(datensatz, "arvk_vk_akt"),
                EkLief = _ErmittleWert<decimal>(datensatz, "bpag_ek_lief"),
                Kurs = _ErmittleWert<decimal>(datensatz, "bpar_kurs"),
                Waehrung = _ErmittleWert<string>(datensatz, "bpar_waer"),
                VkSoll = _ErmittleWert<decimal>(datensatz, "bpag_vk_soll_brutto"),

                KeyPrak = _ErmittleWert<int>(datensatz, "KeyPrak"),
                KeyDadp = _ErmittleWert<int>(datensatz, "dadp_key_dadp"),
                KeyDadk = _ErmittleWert<int>(datensatz, "dadp_key_dadk"),
                DesAdvMenge = _ErmittleWert<int>(datensatz, "dadp_menge"),
                LieferMenge = _ErmittleWert<int>(datensatz, "dadp_menge"),

                KeyWpag = _ErmittleWert<int>(datensatz, "wpag_key_wpag"),
                KeyVert = _ErmittleWert<int>(datensatz, "key_vert"),
                Verteilt = _ErmittleWert<bool>(datensatz, "wpag_verteilt"),

                KeyAkez = _ErmittleWert<int>(datensatz, "bpag_key_akez"),

                DesAdvWeMenge = _ErmittleWert<int>(datensatz, "dadp_we_menge"),
                DesAdvBestMenge = _ErmittleWert<int>(datensatz, "dadp_best_menge"),

                Kundenbestellung = _ErmittleWert<string>(datensatz, "Kundenbestellung")
            };

            anbPositionGroesse.OffeneDispoMenge = anbPositionGroesse.Menge - anbPositionGroesse.WeMenge;

            // A positive wpag_Menge means the row carries a goods-receipt line. For example, with
            // bpag_menge 10, bpag_eing_menge 4, wpag_Menge 3 and no DesAdv: Offen 6, Menge and
            // WeMenge 3, BuchungsMenge 6. With a DesAdv key, BuchungsMenge is DesAdv quantity
            // minus DesAdv received quantity.
            if (wpagMenge > 0)
            {
                anbPositionGroesse.Offen = anbPositionGroesse.OffeneDispoMenge;
                
                _UebernehmeMengenFuer(anbPositionGroesse, wpagMenge);

                anbPositionGroesse.BuchungsMenge = anbPositionGroesse.KeyDadk > 0
                    ? anbPositionGroesse.DesAdvMenge - anbPositionGroesse.DesAdvWeMenge
                    : anbPositionGroesse.Offen;
            }
            else
            {
                // Without a receipt line, Menge must be derived while WeMenge still holds the
                // received quantity; it is cleared only afterwards. For example, 10 ordered and 4
                // received give Offen 6, Menge 6, WeMenge 0 and BuchungsMenge 6.
                _UebernehmeMengenOhneWareneingang(anbPositionGroesse);
                anbPositionGroesse.WeMenge = 0;
                anbPositionGroesse.BuchungsMenge = _ErmittleBuchungsMenge(anbPositionGroesse);
            }

            return new List<AnbPositionGroesse>
            {
                anbPositionGroesse
            };
        }

        private void _UebernehmeMengenOhneWareneingang(AnbPositionGroesse anbPositionGroesse)
        {
            _ErmittleOffenePositionsMenge(anbPositionGroesse);

            // A full DesAdv key pair (both keys above zero) makes the DesAdv quantity the line
            // quantity; otherwise it is ordered minus received.
            anbPositionGroesse.Menge = anbPositionGroesse.KeyDadk > 0 && anbPositionGroesse.KeyDadp > 0
                ? anbPositionGroesse.DesAdvMenge
                : anbPositionGroesse.GdMenge - anbPositionGroesse.WeMenge;
        }

        private void _ErmittleOffenePositionsMenge(AnbPositionGroesse anbPositionGroesse)
        {
            anbPositionGroesse.Offen = anbPositionGroesse.OffeneDispoMenge;
        }

        private static void _UebernehmeMengenFuer(AnbPositionGroesse anbPositionGroesse, int wpagMenge)
        {
            // With a DesAdv quantity, both Menge and WeMenge take the DesAdv received quantity
            // instead of the receipt line's quantity.
            anbPositionGroesse.Menge = anbPositionGroesse.DesAdvMenge > 0 ? anbPositionGroesse.DesAdvWeMenge : wpagMenge;
            anbPositionGroesse.WeMenge = anbPositionGroesse.DesAdvMenge > 0 ? anbPositionGroesse.DesAdvWeMenge : wpagMenge;
        }

        /// <summary>
        /// A DesAdv head key makes the DesAdv quantity bookable; otherwise the open quantity is.
        /// </summary>
        private int _ErmittleBuchungsMenge(AnbPositionGroesse anbPositionGroesse)
        {
            if (anbPositionGroesse.KeyDadk > 0)
            {
                return anbPositionGroesse.DesAdvMenge;
            }

            return anbPositionGroesse.Offen;
        }

        protected override string _PasseStatementAn(string statement)
        {
            // The base adjustment runs first and the factory's adjustment is applied to its
            // result. Before a factory exists only the base adjustment applies.
            return _StatementFabrik != null ? _StatementFabrik.PasseStatementAn(base._PasseStatementAn(statement)) : base._PasseStatementAn(statement);
        }

        /// <summary>
        /// Creates the factory only once per mapper instance. It needs the access stored by
        /// InitialisiereMapper, so that call must come first.
        /// </summary>
        private void _ErstelleStatementFabrik(ServerParameter parameter)
        {
            if (_StatementFabrik != null)
            {
                return;
            }

            _StatementFabrik = DatenMapperFabrik.Erzeuge<IAnbPositionsMapperStatementFabrik>(parameter, _DbZugriff);
        }

        /// <summary>
        /// No key check for positions, because this mapper never saves or deletes them through the
        /// base class.
        /// </summary>
        protected override void _PruefeSchluesselFelder(AnbPosition element)
        {

        }
        protected override void _DefiniereGenerierteSqlStatements()
        {

        }
        /// <summary>
        /// Deleting positions is not supported; asking for delete parameters throws.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(AnbPosition element)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Saving positions is not supported either; all writes go through this mapper's own update
        /// statements.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(AnbPosition element)
        {
            throw new NotSupportedException();
        }
    }
}
