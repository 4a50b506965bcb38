/*
 * Maps rows of dbo.lsbp to Lsbp objects and back, and fetches positions either for one
 * lieferschein value or for a list of transfer positions. For transfer lists, _HolePositionenFuer
 * splits the input into batches. For each batch, _ErstelleFilterFuer and
 * _ErstelleDatenParameterFuer build a matching OR filter and indexed parameters, and
 * _HolePositionen puts the filter into the statement template and runs it. The merged results are
 * then sorted again in memory. Errors from a batch are collected in AktuelleFehlermeldungen
 * instead of being thrown, and that list is reset at the start of each transfer fetch.
 */
namespace ElvoNex.Datenzugriff
{
    #region builtin

    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Data;

    #endregion

    #region common

    using global::GlobaleDefinitionen;
    using global::GlobaleDefinitionen.Extensions;

    #endregion

    #region interface

    using System.Collections.ObjectModel;

    #endregion

    public class LsbpMapper : DatenMapper<Lsbp>, ILsbpMapper
    {
        #region  Konstanten

        /// <summary>
        /// Anzahl der Positionen, die pro Datenbankabfrage zur Verfügung gestellt werden
        /// </summary>
        /// <remarks>Das sind maximal 334, weil dann die 2000 Parameter überschritten werden (6 Parameter pro Position)</remarks>
        private const int _DefaultPositionenProAbfrage = 10;

        #endregion

        #region Felder

        private string _SqlSelectTransferPositionen;
        /// <summary>
        /// Statement for HolePositionenFuer, filled with the two parameters from
        /// _ErzeugeParameterFuer.
        /// </summary>
        private string _SqlHoleFuerLieferschein;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Requested batch size for transfer fetches; null means the default of 10, and
        /// _HolePositionenFuer derives the actual step from it and falls back when the value is
        /// unusable.
        /// </summary>
        public int? MaxPositionenProAbfrage { get; set; }

        #endregion

        #region Methoden überschreiben

        /// <summary>
        /// Both lsbp selects left join bkor so that positions without a matching bkor row are still
        /// returned; ISNULL turns a missing bkor_bebw_nummer into 0, while bkor_buchart can then be
        /// NULL. _AktualisiereDatenobjektAus reads these two extra columns.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            #region Holt die vorangegangenen Positionen für eine LS Nummer

            _SqlHoleFuerLieferschein =
                @"
 SELECT lsbp.*, ISNULL(bkor_bebw_nummer, 0) AS bkor_bebw_nummer, bkor_buchart 
 FROM dbo.lsbp 
 LEFT JOIN dbo.bkor ON bkor_mandant = lsbp_mandant AND bkor_nummer = lsbp_bkor_nummer
 WHERE lsbp_mandant = @Mandant
   AND lsbp_ls_artikel = @ArtikelLieferschein";

            #endregion

            #region Holt alle Daten eines Mandanten

            _SqlSelectKurzliste = @"SELECT lsbp_mandant FROM dbo.lsbp WHERE lsbp_mandant = @Mandant";

            #endregion

            #region Select für Transferdatei

            // This ORDER BY only sorts within one batch; _HolePositionenFuer repeats the same key
            // order in memory after merging, so both must be changed together.
            _SqlSelectTransferPositionen =
                @"
 SELECT lsbp.*, ISNULL(bkor_bebw_nummer, 0) AS bkor_bebw_nummer, bkor_buchart
 FROM dbo.lsbp 
 LEFT JOIN dbo.bkor ON bkor_mandant = lsbp_mandant AND bkor_nummer = lsbp_bkor_nummer
 WHERE lsbp_mandant = @Mandant
 <<PlatzhalterWhere>>
 ORDER BY lsbp_mandant, lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an, lsbp_key_agru, lsbp_key_aaus, lsbp_pos_ref, lsbp_bkor_nummer";

            #endregion
        }

        #endregion

        #region Methoden implementieren

        /// <summary>
        /// Returns every lsbp row of the mandant whose lsbp_ls_artikel equals lieferschein, with
        /// the joined bkor columns, in a single query without batching.
        /// </summary>
        public IList<Lsbp> HolePositionenFuer(ServerParameter parameter, string lieferschein)
        {
            var parameterListe = _ErzeugeParameterFuer(parameter, lieferschein);

            return _HoleElementeFuer(parameter, _SqlHoleFuerLieferschein, parameterListe);
        }

        private IDataParameter[] _ErzeugeParameterFuer(ServerParameter serverParameter, string lieferschein)
        {
            // A null lieferschein is replaced by an empty string so the parameter always carries a
            // string value.
            var parameterListe = new List<IDataParameter>
                            {
                                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                Abfragen.ErzeugeParameter("@ArtikelLieferschein", lieferschein ?? string.Empty)
                            };

            return parameterListe.ToArray();
        }

        /// <summary>
        /// Versand and Empfang differ only in the open quantity filter: Versand keeps rows with
        /// lsbp_menge_offen above 0, Empfang rows where it equals 0.
        /// </summary>
        public ObservableCollection<Lsbp> HoleVersandPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen)
        {
            return _HolePositionenFuer(parameter, positionen, true);
        }

        public ObservableCollection<Lsbp> HoleEmpfangPositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen)
        {
            return _HolePositionenFuer(parameter, positionen, false);
        }

        /// <summary>
        /// Runs one query per batch, appends the results and sorts the whole list; an empty
        /// positions list runs no query and yields an empty collection.
        /// </summary>
        private ObservableCollection<Lsbp> _HolePositionenFuer(ServerParameter parameter, IList<TrfsPosition> positionen, bool istVersand)
        {
            // Reset before the batches so that messages added by failing batches in
            // _HolePositionen belong to this call only.
            AktuelleFehlermeldungen = new FehlerObjekt();

            var alleGefundenen = new List<Lsbp>();

            var maxParameterInAbfrage = MaxPositionenProAbfrage ?? _DefaultPositionenProAbfrage;
            // The step is the absolute value of the setting minus 1: the default 10 gives 9, and a
            // setting of -5 gives 6. A step of 0 (setting 1) falls back to 10 itself, not 9. So
            // does a step above 333, for instance setting 335, which gives 334 and 2004 parameters
            // at 6 per position.
            var positionenAnzahl = Math.Abs(maxParameterInAbfrage - 1);
            if ((positionenAnzahl * 6) > 2000 || positionenAnzahl <= 0)
            {
                positionenAnzahl = _DefaultPositionenProAbfrage;
            }

            var positionenGroup = new List<TrfsPosition>();
            for (var i = 0; i < positionen.Count; i++)
            {
                positionenGroup.Add(positionen[i]);

                var restOhneDivision = (i % positionenAnzahl);
                
                // A batch is sent after adding position i whenever i is a nonzero multiple of the
                // step. With step 9 and 20 positions the batches are indices 0 to 9 (10 positions)
                // and 10 to 18 (9), and index 19 is sent below, so the first batch holds one
                // position more than later ones.
                if(restOhneDivision == 0 && i != 0)
                {
                    // positionenAnzahl wurde erreicht, ausgeben
                    alleGefundenen.AddRange(_HolePositionen(parameter, positionenGroup, istVersand));
                    // The group list is reused for the next batch; its results were already copied
                    // into alleGefundenen by AddRange.
                    positionenGroup.Clear();
                }
            }

            // Sends the last partial batch, left over whenever the count does not end exactly on a
            // flush index.
            if (positionenGroup.Any())
            {
                alleGefundenen.AddRange(_HolePositionen(parameter, positionenGroup, istVersand));
            }

            // Batches arrive sorted only within themselves, so the merged list is sorted again
            // with the same keys as the ORDER BY of _SqlSelectTransferPositionen.
            var sortiereteDaten = alleGefundenen.OrderBy(x => x.lsbp_mandant)
                .ThenBy(x => x.lsbp_key_lsbk)
                .ThenBy(x => x.lsbp_key_fili_von)
                .ThenBy(x => x.lsbp_key_fili_an)
                .ThenBy(x => x.lsbp_key_agru)
                .ThenBy(x => x.lsbp_key_aaus)
                .ThenBy(x => x.lsbp_pos_ref)
                .ThenBy(x => x.lsbp_bkor_nummer);

            return new ObservableCollection<Lsbp>(sortiereteDaten);
        }

        /// <summary>
        /// Any exception while building or running the batch becomes a message in
        /// AktuelleFehlermeldungen and an empty result, so the remaining batches still run and the
        /// caller receives partial data.
        /// </summary>
        private IList<Lsbp> _HolePositionen(ServerParameter parameter, IList<TrfsPosition> positionen, bool istVersand)
        {
            try
            {
                var filterBedingung = _ErstelleFilterFuer(positionen, istVersand);

                // The filter starts with AND, which fits after the WHERE lsbp_mandant = @Mandant
                // line of the template.
                var statement = _SqlSelectTransferPositionen.Replace("<<PlatzhalterWhere>>",
                    string.IsNullOrEmpty(filterBedingung) ? string.Empty : filterBedingung);

                // Parameters come from the same list in the same order as the filter, so the index
                // in @KeyAgru{i} and the others refers to the same position in both.
                var parameterListe = _ErstelleDatenParameterFuer(parameter, positionen);

                return _FuehreSqlStatementAus(parameter, parameterListe, statement).ToList();
            }
            catch (Exception ex)
            {
                AktuelleFehlermeldungen.Add(ex.Message);

                return new ObservableCollection<Lsbp>();
            }
        }

        private string _ErstelleFilterFuer(IList<TrfsPosition> positionen, bool istVersand)
        {
            var whereBedingung = string.Empty;
            if (istVersand)
            {
                whereBedingung += " AND lsbp_menge_offen > 0 \r\n";
            }
            else
            {
                whereBedingung += " AND lsbp_menge_offen = 0 \r\n";
            }

            whereBedingung += " AND (";
            for (var i = 0; i < positionen.Count; i++)
            {
                whereBedingung += string.Format("(lsbp_key_agru = @KeyAgru{0} AND lsbp_key_aaus = @KeyAaus{0} AND lsbp_key_fili_von = @VonKeyFili{0} AND lsbp_key_fili_an = @AnKeyFili{0} AND lsbp_ls_artikel = @ArtikelLieferscheinnummer{0} AND lsbp_pos_ref = @PosRef{0})\r\n\tOR ", i);
            }

            // The loop leaves its OR separator after the last group; that separator is handed to
            // EntferneAmEnde before the closing parenthesis is appended.
            if(!string.IsNullOrEmpty(whereBedingung))
            {
                whereBedingung = whereBedingung.EntferneAmEnde( "\r\n\tOR ");
            }

            whereBedingung += ")";
            return whereBedingung;
        }

        private IDataParameter[] _ErstelleDatenParameterFuer(ServerParameter serverParameter, IEnumerable<TrfsPosition> positionen)
        {
            var parameterListe = new List<IDataParameter>
                            {
                                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
                            };

            var index = 0;
            foreach (var position in positionen)
            {
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@KeyAgru{0}", index), position.KeyAgru));
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@KeyAaus{0}", index), position.KeyAaus));
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@VonKeyFili{0}", index), position.VonKeyFili));
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@AnKeyFili{0}", index), position.AnKeyFili));
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@ArtikelLieferscheinnummer{0}", index), position.ArtikelLieferscheinnummer));
                parameterListe.Add(Abfragen.ErzeugeParameter(string.Format("@PosRef{0}", index), position.PosRef));

                index++;
            }

            return parameterListe.ToArray();
        }

        /// <summary>
        /// Copies onto the element the two bkor columns that this mapper's lsbp selects add through
        /// their join.
        /// </summary>
        protected override Lsbp _AktualisiereDatenobjektAus(IDataRecord datensatz, Lsbp element)
        {
            element.BkorBebwNr = _ErmittleWert<int>(datensatz, "bkor_bebw_nummer");
            element.BkorBuchart = _ErmittleWert<byte>(datensatz, "bkor_buchart");

            return element;
        }

        #endregion

        #region Generierte Methoden

        /// <summary>
        /// A row is identified by seven key columns (mandant, lsbk, lsbp, fili_von, fili_an, agru,
        /// aaus), and the update changes only the other columns; parameter names must match those
        /// built in the two parameter list methods below.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.lsbp WHERE lsbp_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * FROM lsbp WHERE lsbp_mandant = @LsbpMandant"
                + "   AND lsbp_key_lsbk = @LsbpKeyLsbk"
                + "   AND lsbp_key_lsbp = @LsbpKeyLsbp"
                + "   AND lsbp_key_fili_von = @LsbpKeyFiliVon"
                + "   AND lsbp_key_fili_an = @LsbpKeyFiliAn"
                + "   AND lsbp_key_agru = @LsbpKeyAgru"
                + "   AND lsbp_key_aaus = @LsbpKeyAaus";

            _SqlDelete = "DELETE FROM lsbp WHERE lsbp_mandant = @LsbpMandant"
                + "   AND lsbp_key_lsbk = @LsbpKeyLsbk"
                + "   AND lsbp_key_lsbp = @LsbpKeyLsbp"
                + "   AND lsbp_key_fili_von = @LsbpKeyFiliVon"
                + "   AND lsbp_key_fili_an = @LsbpKeyFiliAn"
                + "   AND lsbp_key_agru = @LsbpKeyAgru"
                + "   AND lsbp_key_aaus = @LsbpKeyAaus";

            _SqlUpdate = " UPDATE lsbp"
                + "    SET lsbp_ls_artikel = @LsbpLsArtikel,"
                + "        lsbp_pos_ref = @LsbpPosRef,"
                + "        lsbp_menge = @LsbpMenge,"
                + "        lsbp_menge_offen = @LsbpMengeOffen,"
                + "        lsbp_bkor_nummer = @LsbpBkorNummer,"
                + "        lsbp_editor = @LsbpEditor,"
                + "        lsbp_editdat = @LsbpEditdat,"
                + "        lsbp_anlagedatum = @LsbpAnlagedatum,"
                + "        lsbp_anlageeditor = @LsbpAnlageeditor"
                + " WHERE lsbp_mandant = @LsbpMandant"
                + "   AND lsbp_key_lsbk = @LsbpKeyLsbk"
                + "   AND lsbp_key_lsbp = @LsbpKeyLsbp"
                + "   AND lsbp_key_fili_von = @LsbpKeyFiliVon"
                + "   AND lsbp_key_fili_an = @LsbpKeyFiliAn"
                + "   AND lsbp_key_agru = @LsbpKeyAgru"
                + "   AND lsbp_key_aaus = @LsbpKeyAaus";

            _SqlInsert = "INSERT lsbp (lsbp_mandant, lsbp_key_lsbk, lsbp_key_lsbp, lsbp_key_fili_von,"
                + "   lsbp_key_fili_an, lsbp_key_agru, lsbp_key_aaus, lsbp_ls_artikel,"
                + "   lsbp_pos_ref, lsbp_menge, lsbp_menge_offen, lsbp_bkor_nummer,"
                + "   lsbp_editor, lsbp_editdat, lsbp_anlagedatum, lsbp_anlageeditor)"
                + " VALUES (@LsbpMandant, @LsbpKeyLsbk, @LsbpKeyLsbp, @LsbpKeyFiliVon,"
                + "   @LsbpKeyFiliAn, @LsbpKeyAgru, @LsbpKeyAaus, @LsbpLsArtikel,"
                + "   @LsbpPosRef, @LsbpMenge, @LsbpMengeOffen, @LsbpBkorNummer,"
                + "   @LsbpEditor, @LsbpEditdat, @LsbpAnlagedatum, @LsbpAnlageeditor)";

            // Removes every lsbp row of the mandant.
            _SqlDeleteFuerFilter = "DELETE FROM lsbp WHERE lsbp_mandant = @Mandant";
        }

        /// <summary>
        /// Only mandant, key_lsbp and key_aaus are checked; zero or less in any of them throws an
        /// ArgumentException without a message.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Lsbp element)
        {
            if (element.lsbp_mandant <= 0 || element.lsbp_key_lsbp <= 0 || element.lsbp_key_aaus <= 0)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Reads each lsbp column by name as the type of its property.
        /// </summary>
        public override Lsbp ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var element = new Lsbp
                              {
                                  lsbp_mandant = _ErmittleWert<byte>(datensatz, "lsbp_mandant"),
                                  lsbp_key_lsbk = _ErmittleWert<int>(datensatz, "lsbp_key_lsbk"),
                                  lsbp_key_lsbp = _ErmittleWert<short>(datensatz, "lsbp_key_lsbp"),
                                  lsbp_key_fili_von = _ErmittleWert<int>(datensatz, "lsbp_key_fili_von"),
                                  lsbp_key_fili_an = _ErmittleWert<int>(datensatz, "lsbp_key_fili_an"),
                                  lsbp_key_agru = _ErmittleWert<int>(datensatz, "lsbp_key_agru"),
                                  lsbp_key_aaus = _ErmittleWert<byte>(datensatz, "lsbp_key_aaus"),
                                  lsbp_ls_artikel = _ErmittleWert<string>(datensatz, "lsbp_ls_artikel"),
                                  lsbp_pos_ref = _ErmittleWert<byte>(datensatz, "lsbp_pos_ref"),
                                  lsbp_menge = _ErmittleWert<int>(datensatz, "lsbp_menge"),
                                  lsbp_menge_offen = _ErmittleWert<int>(datensatz, "lsbp_menge_offen"),
                                  lsbp_bkor_nummer = _ErmittleWert<int>(datensatz, "lsbp_bkor_nummer"),
                                  lsbp_editor = _ErmittleWert<short>(datensatz, "lsbp_editor"),
                                  lsbp_editdat = _ErmittleWert<DateTime>(datensatz, "lsbp_editdat"),
                                  lsbp_anlagedatum = _ErmittleWert<DateTime>(datensatz, "lsbp_anlagedatum"),
                                  lsbp_anlageeditor = _ErmittleWert<short>(datensatz, "lsbp_anlageeditor")
                              };

            // Marked unchanged because the element mirrors the stored row.
            element.Status = ElementStatus.Unveraendert;

            return element;
        }

        /// <summary>
        /// Supplies all 16 values used by both _SqlInsert and _SqlUpdate.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Lsbp element)
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter("@LsbpMandant", element.lsbp_mandant),
                           Abfragen.ErzeugeParameter("@LsbpKeyLsbk", element.lsbp_key_lsbk),
                           Abfragen.ErzeugeParameter("@LsbpKeyLsbp", element.lsbp_key_lsbp),
                           Abfragen.ErzeugeParameter("@LsbpKeyFiliVon", element.lsbp_key_fili_von),
                           Abfragen.ErzeugeParameter("@LsbpKeyFiliAn", element.lsbp_key_fili_an),
                           Abfragen.ErzeugeParameter("@LsbpKeyAgru", element.lsbp_key_agru),
                           Abfragen.ErzeugeParameter("@LsbpKeyAaus", element.lsbp_key_aaus),
                           Abfragen.ErzeugeParameter("@LsbpLsArtikel", element.lsbp_ls_artikel),
                           Abfragen.ErzeugeParameter("@LsbpPosRef", element.lsbp_pos_ref),
                           Abfragen.ErzeugeParameter("@LsbpMenge", element.lsbp_menge),
                           Abfragen.ErzeugeParameter("@LsbpMengeOffen", element.lsbp_menge_offen),
                           Abfragen.ErzeugeParameter("@LsbpBkorNummer", element.lsbp_bkor_nummer),
                           Abfragen.ErzeugeParameter("@LsbpEditor", element.lsbp_editor),
                           Abfragen.ErzeugeParameter("@LsbpEditdat", element.lsbp_editdat),
                           Abfragen.ErzeugeParameter("@LsbpAnlagedatum", element.lsbp_anlagedatum),
                           Abfragen.ErzeugeParameter("@LsbpAnlageeditor", element.lsbp_anlageeditor)
                       };
        }

        /// <summary>
        /// Supplies just the seven key values used in the WHERE of _SqlDelete.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Lsbp element)
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter("@LsbpMandant", element.lsbp_mandant),
                           Abfragen.ErzeugeParameter("@LsbpKeyLsbk", element.lsbp_key_lsbk),
                           Abfragen.ErzeugeParameter("@LsbpKeyLsbp", element.lsbp_key_lsbp),
                           Abfragen.ErzeugeParameter("@LsbpKeyFiliVon", element.lsbp_key_fili_von),
                           Abfragen.ErzeugeParameter("@LsbpKeyFiliAn", element.lsbp_key_fili_an),
                           Abfragen.ErzeugeParameter("@LsbpKeyAgru", element.lsbp_key_agru),
                           Abfragen.ErzeugeParameter("@LsbpKeyAaus", element.lsbp_key_aaus)
                       };
        }

        /// <summary>
        /// Replaces the current messages with the result of LsbpPruefung for this element.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Lsbp element)
        {
            AktuelleFehlermeldungen = new LsbpPruefung().Pruefe(element);
        }

        #endregion
    }
}
