/*
 * Loads transfer positions by filling placeholders in SQL templates from
 * TfLieferscheinStatementFabrik with the output of the injected column, join, filter and group-by
 * builders, then runs the query through the DatenMapper base. The base maps each record to a
 * TrfsPosition through ErzeugeDatenObjektAus, which derives stock value, day count, status and
 * receipt date. The filter builder must be initialized before its filter method runs, and its
 * DatenParameter must be read after that call. _SqlSelectTransferPositionen and
 * _SchreibeExportdateiDirekt are instance fields shared by all calls. While the flag is set, each
 * record is also written to a CSV file as soon as it is mapped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Enum.Transferbeleg;

namespace ElvoNex.Datenzugriff
{
    public class TrfsPositionMapper : DatenMapper<TrfsPosition>, ITrfsPositionMapper
    {
        private readonly ITrfsExportSchreiber _TrfsExportSchreiber;
        private string _SqlSelectTransferPositionen;
        private readonly ITransferFilterErsteller _FilterErsteller;
        private readonly ITransferJoinErsteller _TransferJoinErsteller;
        private readonly ITransferPlatzhalterErsteller _TransferPlatzhalterErsteller;
        private readonly ITransferGroupByErsteller _TransferGroupByErsteller; 
        private readonly ITransferFilterErstellerLieferscheinUndGroesse _FilterErstellerLs;
        /// <summary>
        /// True only during ErmittleUndSchreibeDaten. It decides whether each mapped row is written
        /// to CSV and where the day count of a closed position comes from.
        /// </summary>
        private bool _SchreibeExportdateiDirekt;

        /// <summary>
        /// Wires in the concrete builders and the CSV writer. The other constructor takes
        /// replacements.
        /// </summary>
        public TrfsPositionMapper()
            : this(new TransferFilterErsteller(), 
                   new TransferFilterErstellerLieferscheinUndGroesse(),  
                   new TransferJoinErsteller(), 
                   new TransferPlatzhalterErsteller(),
                   new TransferGroupByErsteller(),
                   new TrfsExportSchreiber())
        {
        }

        public TrfsPositionMapper(ITransferFilterErsteller filterErsteller, 
                                  ITransferFilterErstellerLieferscheinUndGroesse filterErstellerLs, 
                                  ITransferJoinErsteller transferJoinErsteller,
                                  ITransferPlatzhalterErsteller transferPlatzhalterErsteller,
                                  ITransferGroupByErsteller transferGroupByErsteller, 
                                  ITrfsExportSchreiber trfsExportSchreiber)
        {
            _FilterErsteller = filterErsteller;
            _FilterErstellerLs = filterErstellerLs;
            _TransferJoinErsteller = transferJoinErsteller;
            _TransferPlatzhalterErsteller = transferPlatzhalterErsteller;
            _TransferGroupByErsteller = transferGroupByErsteller;
            _TrfsExportSchreiber = trfsExportSchreiber;
        }

        /// <summary>
        /// The order is fixed: prepare the file, write the header, stream the rows while the flag
        /// is set, then write the remaining rows. Returns the base class's AktuelleFehlermeldungen.
        /// </summary>
        public FehlerObjekt ErmittleUndSchreibeDaten(ServerParameter serverParameter, TrfsAuswahlFilterParameter filterParameter, string dateiname)
        {
            _TrfsExportSchreiber.BereiteCsvExportVor(dateiname);
            _TrfsExportSchreiber.SchreibeDateikopf();

            _SchreibeExportdateiDirekt = true;
            // The returned collection is discarded; the rows reach the file through
            // ErzeugeDatenObjektAus.
            HoleAlleTransferPositionenFuerCsvExport(serverParameter, filterParameter);
            _SchreibeExportdateiDirekt = false;

            _TrfsExportSchreiber.SchreibeVorhandeneRestzeilen();
            return AktuelleFehlermeldungen;
        }

        /// <summary>
        /// The column names read here must match the aliases produced by every SQL template this
        /// mapper runs.
        /// </summary>
        public override TrfsPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var trfsPos = new TrfsPosition
                              {
                                  Mandant = _ErmittleWert<byte>(datensatz, "Mandant"),
                                  KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru"),
                                  ArtikelLieferscheinnummer = _ErmittleWert<string>(datensatz, "Lieferschein"),
                                  Artikelnummer = _ErmittleWert<string>(datensatz, "Artikelnummer"),
                                  Modell = _ErmittleWert<string>(datensatz, "Modell"),
                                  VonFiliale = _ErmittleWert<string>(datensatz, "vonFiliBez"),
                                  AnFiliale = _ErmittleWert<string>(datensatz, "anFiliBez"),
                                  VonFiliFili = _ErmittleWert<decimal>(datensatz, "vonFili"),
                                  AnFiliFili = _ErmittleWert<decimal>(datensatz, "anFili"),
                                  Benutzer = _ErmittleWert<string>(datensatz, "benu_login"),
                                  Buchungsdatum = _ErmittleWert<DateTime>(datensatz, "bkor_budat"),
                                  Offen = _ErmittleWert<int>(datensatz, "lsbp_menge_offen"),
                                  PosRef = _ErmittleWert<byte>(datensatz, "lsbp_pos_ref"),
                                  Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                                  Menge = _ErmittleWert<int>(datensatz, "lsbp_menge"),
                                  VkAktWert = _ErmittleWert<decimal>(datensatz, "arvk_vk_akt"), 
                                  Herstellerartikelnummer = _ErmittleWert<string>(datensatz, "Herstellerartikelnr"),
                                  Hersteller = _ErmittleWert<string>(datensatz, "Hersteller"),
                                  Bildname = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                                  VonKeyFili = _ErmittleWert<int>(datensatz, "lsbp_key_fili_von"),
                                  AnKeyFili = _ErmittleWert<int>(datensatz, "lsbp_key_fili_an"),
                                  KeyAaus = _ErmittleWert<byte>(datensatz, "KeyAaus"),
                                  PaketLieferscheinnummer = _ErmittleWert<string>(datensatz, "lsbk_ls_benutzer"),
                                  AnlageDatum = _ErmittleWert<DateTime>(datensatz, "lsbp_anlagedatum"),
                                  EditDatum = _ErmittleWert<DateTime>(datensatz, "lsbp_editdat"),
                                  Lagerplatz = _ErmittleWert<string>(datensatz, "Lagerplatz")
                              };
            // These steps must follow the field mapping. VkAktWert is overwritten with its product
            // by Offen, and the later steps read Offen, Menge, EditDatum and Buchungsdatum.
            _BerechneVkAktOffenSumme(trfsPos);
            _BerechneAnzahlTage(datensatz, trfsPos);
            // bkor_buchart is read as a byte and widened to int for the comparison with
            // Bkorbuchart.
            _ErmittleStatus(trfsPos, _ErmittleWert<byte>(datensatz, "bkor_buchart"));
            _ErmittleEmpfangsdatum(trfsPos);

            if (_SchreibeExportdateiDirekt)
            {
                _TrfsExportSchreiber.SchreibeCsvZeile(trfsPos);
            }
            
            return trfsPos;
        }

        private void _BerechneVkAktOffenSumme(TrfsPosition trfsPos)
        {
            // Turns the unit price into the value of the open quantity. A price of 19.90 with 3
            // open gives 59.70.
            trfsPos.VkAktWert = trfsPos.VkAktWert * trfsPos.Offen;
        }

        private void _BerechneAnzahlTage(IDataRecord datensatz, TrfsPosition trfsPos)
        {
            // A closed position takes its days from the query's "Tage" column during CSV export.
            // Otherwise it uses edit date minus booking date. An open position counts from the
            // booking date to now, so a position booked 10 days ago gives 10. TimeSpan.Days drops
            // partial days.
            if (trfsPos.Offen == 0)
            {
                trfsPos.Tage = _SchreibeExportdateiDirekt ? _ErmittleWert<int>(datensatz, "Tage") : (trfsPos.EditDatum - trfsPos.Buchungsdatum).Days;
                return;
            }

            trfsPos.Tage = (DateTime.Now - trfsPos.Buchungsdatum).Days;
        }

        private void _ErmittleStatus(TrfsPosition trfsPos, int bkorBuchart)
        {
            // The checks run in order. Zero open and zero quantity means Geloescht, even for a
            // rebooking. Umbestellt ranks above Empfangen and Offen.
            if (trfsPos.Offen == 0 && trfsPos.Menge == 0)
            {
                trfsPos.StatusTransfer = StatusTransfer.Geloescht;
                return;
            }

            if (bkorBuchart == (int)Bkorbuchart.UmbestellungVerkauf)
            {
                trfsPos.StatusTransfer = StatusTransfer.Umbestellt;
                return;
            }

            if (trfsPos.Offen == 0)
            {
                trfsPos.StatusTransfer = StatusTransfer.Empfangen;
                return;
            }

            trfsPos.StatusTransfer = StatusTransfer.Offen;
        }

        private void _ErmittleEmpfangsdatum(TrfsPosition trfsPos)
        {
            // The receipt date is set only for closed positions and is the last edit date. Open
            // positions keep the property unchanged.
            if (trfsPos.Offen == 0)
            {
                trfsPos.Empfangen = trfsPos.EditDatum;
            }
        }

        public ObservableCollection<TrfsPosition> HoleAlleTransferPositionenFuer(ServerParameter serverParameter, List<string> belegnummern)
        {
            _SqlSelectTransferPositionen = TfLieferscheinStatementFabrik.SqlSelectLieferschein;

            // A null filter is passed because ErstelleFilterFuerBelegnummern does not read the
            // filter parameters.
            _FilterErsteller.Initialisiere(serverParameter, Abfragen, null);

            // The Replace calls run left to right, so the WHERE builder has filled DatenParameter
            // before it is read below.
            _SqlSelectTransferPositionen = _SqlSelectTransferPositionen.Replace(@"<<PlatzhalterFelder>>", _TransferPlatzhalterErsteller.ErstellePlatzhalter()).
                                                                        Replace(@"<<PlatzhalterJoins>>", _TransferJoinErsteller.ErstelleJoin()).
                                                                        Replace(@"<<PlatzhalterWhere>>", _FilterErsteller.ErstelleFilterFuerBelegnummern(belegnummern)).
                                                                        Replace(@"<<PlatzhalterGroupBy>>", _TransferGroupByErsteller.ErstelleGroupBy());

            IDataParameter[] datenParameter = _FilterErsteller.DatenParameter;

            IList<TrfsPosition> trfsPositionListe = _HoleElementeFuer(serverParameter, _SqlSelectTransferPositionen, datenParameter);

            return new ObservableCollection<TrfsPosition>(trfsPositionListe);
        }

        public ObservableCollection<TrfsPosition> HoleAlleTransferPositionenFuer(ServerParameter parameter, TrfsAuswahlFilterParameter filter)
        {
            // The template depends on whether images are requested.
            _SqlSelectTransferPositionen = TfLieferscheinStatementFabrik.HoleLieferscheineFuerTransferUebersicht(filter.MitBilder);

            _FilterErsteller.Initialisiere(parameter, Abfragen, filter);

            _SqlSelectTransferPositionen = _SqlSelectTransferPositionen.Replace(@"<<PlatzhalterFelder>>", _TransferPlatzhalterErsteller.ErstellePlatzhalter()).
                                                                        Replace(@"<<PlatzhalterJoins>>", _TransferJoinErsteller.ErstelleJoin()).
                                                                        Replace(@"<<PlatzhalterWhere>>", _FilterErsteller.ErstelleFilterUndFilterParameter()).
                                                                        Replace(@"<<PlatzhalterGroupBy>>", _TransferGroupByErsteller.ErstelleGroupBy());
                
            IDataParameter[] datenParameter = _FilterErsteller.DatenParameter;

            IList<TrfsPosition> trfsPositionListe = _HoleElementeFuer(parameter, _SqlSelectTransferPositionen, datenParameter);

            return new ObservableCollection<TrfsPosition>(trfsPositionListe);
        }

        public ObservableCollection<TrfsPosition> HoleAlleTransferPositionenFuerCsvExport(ServerParameter parameter, TrfsAuswahlFilterParameter filter)
        {
            // Only the join and WHERE placeholders are filled in this export template.
            _SqlSelectTransferPositionen = TfLieferscheinStatementFabrik.SqlSelectTransferCsvExport;

            _FilterErsteller.Initialisiere(parameter, Abfragen, filter);

            _SqlSelectTransferPositionen = _SqlSelectTransferPositionen.Replace(@"<<PlatzhalterJoins>>", _TransferJoinErsteller.ErstelleJoin()).
                                                                        Replace(@"<<PlatzhalterWhere>>", _FilterErsteller.ErstelleFilterUndFilterParameter());

            IDataParameter[] datenParameter = _FilterErsteller.DatenParameter;

            IList<TrfsPosition> trfsPositionListe = _HoleElementeFuer(parameter, _SqlSelectTransferPositionen, datenParameter);

            return new ObservableCollection<TrfsPosition>(trfsPositionListe);
        }

        public ObservableCollection<TrfsPosition> HoleTransferPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen)
        {
            // Resets the base error object before the query runs.
            AktuelleFehlermeldungen = new FehlerObjekt();

            string sqlSelectTransferPositionen = TfLieferscheinStatementFabrik.SqlSelectLieferschein;

            // The positions are first narrowed into a temporary table by the WHERE clause from
            // _FilterErstellerLs.
            string sqlTempTabelle = TfLieferscheinStatementFabrik.HoleTempTabFuerLsbp();

            _FilterErstellerLs.Wandle(positionen);
            string lsbpFilter = _FilterErstellerLs.WhereKlausel;

            sqlTempTabelle = sqlTempTabelle.Replace(@"<<PlatzhalterWhere>>", lsbpFilter);

            // The select reads from #templsbp instead of dbo.lsbp, and its WHERE is " 1 = 1"
            // because the filtering already happened in the temporary table.
            sqlSelectTransferPositionen = sqlSelectTransferPositionen.Replace(@"<<PlatzhalterFelder>>", _TransferPlatzhalterErsteller.ErstellePlatzhalter()).
                                                                      Replace(@"FROM dbo.lsbp", "FROM #templsbp").
                                                                      Replace(@"<<PlatzhalterJoins>>", _TransferJoinErsteller.ErstelleJoin()).
                                                                      Replace(@"<<PlatzhalterWhere>>", " 1 = 1").  
                                                                      Replace(@"<<PlatzhalterGroupBy>>", _TransferGroupByErsteller.ErstelleGroupBy());

            // The finished select is inserted into the temp-table script, and that whole script is
            // run as one statement.
            _SqlSelectTransferPositionen = sqlTempTabelle.Replace(@"<<PlatzhalterSqlSelectTransferPositionen>>", sqlSelectTransferPositionen);


            Dictionary<string, object> parameterHandler = _FilterErstellerLs.DatenParameter;
            // Adds @Mandant to the dictionary returned by the builder. Dictionary.Add throws if
            // that dictionary already holds the key.
            parameterHandler.Add("@Mandant", parameter.Mandant);
            IDataParameter[] datenParameter = Abfragen.ErzeugeParameterAus(parameterHandler);

            return _FuehreSqlStatementAus(parameter, datenParameter, _SqlSelectTransferPositionen);
        }

        /// <summary>
        /// This mapper only reads data. The generated-statement, save, delete and key-check hooks
        /// of the base therefore define nothing, and the parameter hooks return empty arrays.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(TrfsPosition element)
        {
            return new IDataParameter[0];
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(TrfsPosition element)
        {
            return new IDataParameter[0];
        }

        protected override void _PruefeSchluesselFelder(TrfsPosition element)
        {
        }
    }
}
