/*
 * Loads delivery-note positions for a scanned delivery-note, article or storage-location barcode.
 * It builds each SQL statement by filling the placeholders of shared templates from
 * TfLieferscheinStatementFabrik with fixed fragments and passes the scanned values as parameters.
 * Each row becomes one TfLieferschein with one article carrying one size, whose internal barcode
 * is built from the row's keys. The reader loop merges rows that share delivery-note key, branch
 * pair, article and storage location into one entry with several sizes, and calls ErmittelMengen
 * on each article only after all rows are read. The hooks for key checks, saving and deleting
 * throw NotSupportedException, and the statement-definition hooks define nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{

    /// <summary>
    /// Diese Klasse überträgt Lieferscheindaten zwischen der Datenbank und dem Datenzugriff.
    /// </summary>
    public class TfLieferscheinMapper : DatenMapper<TfLieferschein>, ITfLieferscheinMapper
    {

        /// <summary>
        /// Sucht nach dem positionsbezogenen Lieferschein, der den angegebenen Barcode enthält.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt, das die Zugangsdaten für den Server enthält.</param>
        /// <param name="lieferscheinbarcode">Der Barcode des positionsbezogenen Lieferscheins.</param>
        /// <param name="keyFili">der key der Filiale, an die gebucht wird</param>
        /// <returns>Das <see cref="TfLieferschein"/>-Objekt, das den Lieferschein repräsentiert.</returns>
        public TfLieferschein HoleLieferscheinFuer(ServerParameter serverParameter, string lieferscheinbarcode, int keyFili)
        {
            // The placeholders receive only fixed SQL fragments; the barcode and branch key travel
            // as parameters built on the next line, so both must use the names
            // @LieferscheinBarcode and @KeyFili.
            string queryString = _ErsetzePlatzhalterFuerLieferscheinbarcode();
            IDataParameter[] parameterList = _ErstelleParameterFuerLieferscheinBarcode(serverParameter, lieferscheinbarcode, keyFili);
            // The list is already merged per article by _LiesDatenInListeAus; FirstOrDefault
            // returns the first merged entry, or null when no position matches, and any further
            // entries are dropped.
            return _HoleElementeFuer(serverParameter, queryString, parameterList).FirstOrDefault();
        }

        /// <summary>
        /// Ermittelt alle Artikel, die zum Artikel zu einem Barcode gehören.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt mit Zugangsdaten für den Server.</param>
        /// <param name="barcode">Der Artikelbarcode</param>
        /// <param name="keyFili">der key der Filiale, an die gebucht wird.</param>
        /// <returns>Eine <see cref="ObservableCollection{T}"/> mit <see cref="TfLieferschein"/>-Objekten.</returns>
        public ObservableCollection<TfLieferschein> HoleLieferscheinUeberArtikel(ServerParameter serverParameter, string barcode, int keyFili)
        {
            // The scanned string is parsed as an internal barcode, and IstGueltig decides which of
            // the two lookups runs.
            var linkerTI = new IposBarcode(barcode);
            // A valid internal barcode is searched by its KeyAgru and KeyAaus, anything else as an
            // EAN through the aean table; both paths return the merged list from
            // _LiesDatenInListeAus.
            IList<TfLieferschein> daten = linkerTI.IstGueltig() ? _HoleArtikelFuerIposbarcode(serverParameter, linkerTI, keyFili) : _HoleArtikelFuerFremdbarcode(serverParameter, barcode, keyFili);
            return new ObservableCollection<TfLieferschein>(daten);
        }

        /// <summary>
        /// Ermittelt alle Artikel, die zu einem Lagerplatz gehören.
        /// </summary>
        /// <param name="serverParameter">Ein Objekt mit Zugangsdaten für den Server.</param>
        /// <param name="lagerplatzBarcode">Der Barcode des Lagerplatzes.</param>
        /// <param name="keyFili">der key der Filiale an die gebucht wird</param>
        /// <returns>Eine <see cref="ObservableCollection{T}"/> mit <see cref="TfLieferschein"/>-Objekten.</returns>
        public ObservableCollection<TfLieferschein> HoleLieferscheineUeberLagerplatz(ServerParameter serverParameter, string lagerplatzBarcode, int keyFili)
        {
            string queryString = _ErsetzePlatzhalterFuerLagerplatzbarcode();
            IDataParameter[] parameterList = _ErstelleParameterFuerLagerplatzBarcode(serverParameter, lagerplatzBarcode, keyFili);
            // Unlike HoleLieferscheinFuer, every merged entry is returned, one per delivery note,
            // branch pair, article and storage location.
            return new ObservableCollection<TfLieferschein>(_HoleElementeFuer(serverParameter, queryString, parameterList));
        }

        /// <summary>
        /// Setzt die Properties eines zu erstellenden Datenobjekts für die Werte aus der Datenbank.
        /// </summary>
        /// <param name="datensatz">Die aktuelle Position des aus der Datenbank geladenen <see cref="IDataRecord"/>.</param>
        /// <returns>Eine neue Instanz vom Typ <see cref="TfLieferschein"/>.</returns>
        public override TfLieferschein ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each row yields one position with exactly one article and one size; grouping several
            // sizes under one article happens later in _FuegePositionHinzu.
            var lieferschein = new TfLieferschein
            {
                Mandant = _ErmittleWert<byte>(datensatz, "Mandant"),
                LieferscheinNr = _ErmittleWert<string>(datensatz, "Lieferschein"),
                KeyLsbk = _ErmittleWert<int>(datensatz, "lsbp_key_lsbk"),
                KeyLsbp = _ErmittleWert<short>(datensatz, "lsbp_key_lsbp"),
                VonKeyFili = _ErmittleWert<int>(datensatz, "lsbp_key_fili_von"),
                AnKeyFili = _ErmittleWert<int>(datensatz, "lsbp_key_fili_an"),
                Artikel = _ErstelleArtikel(datensatz)
            };
            return lieferschein;
        }

        /// <summary>
        /// The article's IposBarcode is copied from its first size, which is the size of the row
        /// that created the entry; sizes merged in later do not change it.
        /// </summary>
        private TfLsArtikel _ErstelleArtikel(IDataRecord datensatz)
        {
            var artikel = new TfLsArtikel
            {
                Artikelnummer = _ErmittleWert<string>(datensatz, "Artikelnummer"),
                HerstellerArtNr = _ErmittleWert<string>(datensatz, "Herstellerartikelnr"),
                Hersteller = _ErmittleWert<string>(datensatz, "Hersteller"),
                KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru"),
                Lagerplatz = _ErmittleWert<string>(datensatz, "Lagerplatz"),
                Bildname = _ErmittleWert<string>(datensatz, "aaus_bild_name"),
                Groessen = _ErstelleGroessen(datensatz)
            };
            TfLsArtikelGroessen groesse;
            // _ErstelleGroessen supplies a list with one non-null size, so this check passes for
            // rows mapped by this class.
            if (_GibtEsGroessen(artikel))
            {
                groesse = artikel.Groessen.FirstOrDefault();
                if (groesse != null)
                {
                    artikel.IposBarcode = groesse.IposBarcode;
                }
            }
            return artikel;
        }

        private static bool _GibtEsGroessen(TfLsArtikel artikel)
        {
            return artikel.Groessen != null && artikel.Groessen.Any();
        }

        private IList<TfLsArtikelGroessen> _ErstelleGroessen(IDataRecord datensatz)
        {
            // A mutable list holding a single size, so later rows for the same article can append
            // their sizes to it.
            return new List<TfLsArtikelGroessen> { _ErstelleGroesse(datensatz) };
        }

        private TfLsArtikelGroessen _ErstelleGroesse(IDataRecord datensatz)
        {
            var groesse = new TfLsArtikelGroessen
            {
                Groesse = _ErmittleWert<string>(datensatz, "Groesse"),
                PosRef = _ErmittleWert<byte>(datensatz, "lsbp_pos_ref"),
                Menge = _ErmittleWert<int>(datensatz, "lsbp_menge"),
                MengeOffen = _ErmittleWert<int>(datensatz, "lsbp_menge_offen")
            };
            // The fallback applies only when the size text is empty and the position is 0 at the
            // same time. The size then takes the size-group entry selected by the grps subqueries
            // that the article and storage-location queries add. A row with an empty text but a
            // nonzero position keeps its own values.
            if (string.IsNullOrEmpty(groesse.Groesse) && groesse.PosRef == 0)
            {
                groesse.Groesse = _ErmittleWert<string>(datensatz, "grps_druck");
                groesse.PosRef = _ErmittleWert<byte>(datensatz, "grps_pos_ref");
            }
            // This must run after the fallback, because the barcode takes the final PosRef of the
            // size.
            _ErstelleIposBarcode(groesse, datensatz);
            return groesse;
        }

        private void _ErstelleIposBarcode(TfLsArtikelGroessen groesse, IDataRecord datensatz)
        {
            // Client, article, variant and size position all come from the row.
            var iposBarcode = new IposBarcode
            {
                Mandant = _ErmittleWert<byte>(datensatz, "Mandant"),
                KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru"),
                KeyAaus = _ErmittleWert<byte>(datensatz, "KeyAaus"),
                PosRef = groesse.PosRef
            };
            // Mandant is read from the row here, whereas the search parameters take the client
            // from ServerParameter.
            groesse.IposBarcode = iposBarcode.ErstelleBarcode();
        }


        /// <summary>
        /// Verarbeitet einen <see cref="IDataReader"/> und übernimmt die Informationen in eine Liste.
        /// </summary>
        /// <param name="reader">Ein <see cref="IDataReader"/>.</param>
        /// <param name="ergebnisliste">Eine Liste mit den geladenen Datensätzen.</param>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<TfLieferschein> ergebnisliste)
        {
            // Each row is folded into the list as soon as it is read, either as a new entry or as
            // extra sizes of an existing one.
            while (reader.Read())
            {
                _FuegePositionHinzu(reader, ergebnisliste);
            }
            // ErmittelMengen runs once per merged entry after the loop, when its Groessen list
            // holds the sizes of all matching rows.
            _ErmittleAlleMengen(ergebnisliste);
        }

        private void _ErmittleAlleMengen(IList<TfLieferschein> ergebnisliste)
        {
            foreach (TfLieferschein lieferschein in ergebnisliste)
            {
                lieferschein.Artikel.ErmittelMengen();
            }
        }

        private void _FuegePositionHinzu(IDataReader reader, IList<TfLieferschein> ergebnisliste)
        {
            TfLieferschein neueLsPosition = ErzeugeUndAktualisiereDatenObjektAus(reader);
            // Only rows with an article can be matched against existing entries.
            if (neueLsPosition.Artikel != null)
            {
                // For example, two rows of delivery note 10 from branch 1 to branch 2 for article
                // 500 at location A1, with sizes S and M, give one entry whose Groessen holds S
                // and then M. The second row's object is discarded, so LieferscheinNr and KeyLsbp
                // come from the first row.
                TfLieferschein bestehendeLsPosition = _ErmittleExistierendePositionMitArtikel(ergebnisliste, neueLsPosition);
                if (bestehendeLsPosition == null)
                {
                    ergebnisliste.Add(neueLsPosition);
                }
                else
                {
                    bestehendeLsPosition.Artikel.Groessen.AddRange(neueLsPosition.Artikel.Groessen);
                }
            }
            else
            {
                // A row without an article is kept as its own entry.
                ergebnisliste.Add(neueLsPosition);
            }
        }

        private TfLieferschein _ErmittleExistierendePositionMitArtikel(IList<TfLieferschein> ergebnisliste, TfLieferschein neuePosition)
        {
            // This is a linear search over the entries collected so far. KeyLsbp and Mandant are
            // not part of the match, so different positions of one delivery note with the same
            // article and location end up in one entry. Lagerplatz is compared with the string ==
            // operator, which is ordinal and case-sensitive, and null matches only null.
            return ergebnisliste.FirstOrDefault(x => x.KeyLsbk == neuePosition.KeyLsbk
                                                  && x.VonKeyFili == neuePosition.VonKeyFili
                                                  && x.AnKeyFili == neuePosition.AnKeyFili
                                                  && x.Artikel.KeyAgru == neuePosition.Artikel.KeyAgru
                                                  && x.Artikel.Lagerplatz == neuePosition.Artikel.Lagerplatz);
        }

        private IList<TfLieferschein> _HoleArtikelFuerFremdbarcode(ServerParameter serverParameter, string barcode, int keyFili)
        {
            // This search shares the article template with the internal-barcode search and differs
            // in the join, the WHERE clause and the @Barcode parameter.
            string queryString = _ErsetzePlatzhalterFuerFremdbarcode();
            IDataParameter[] parameterList = _ErstelleParameterFuerFremdbarcode(serverParameter, barcode, keyFili);
            return _HoleElementeFuer(serverParameter, queryString, parameterList);
        }

        private IList<TfLieferschein> _HoleArtikelFuerIposbarcode(ServerParameter serverParameter, IposBarcode iposBarcode, int keyFili)
        {
            string queryString = _ErsetzePlatzhalterFuerIposbarcode();
            IDataParameter[] parameterList = _ErstelleParameterFuerIposbarcode(serverParameter, iposBarcode, keyFili);
            return _HoleElementeFuer(serverParameter, queryString, parameterList);
        }

        private string _ErsetzePlatzhalterFuerLieferscheinbarcode()
        {
            // Only the delivery-note search also accepts positions whose lsbp_key_fili_an is NULL,
            // besides those for the given branch. It adds no grps columns and leaves the joins and
            // GROUP BY empty.
            return TfLieferscheinStatementFabrik.SqlSelectLieferschein.Replace("<<PlatzhalterFelder>>", @"        , lsbp_key_lsbp, lsbp_menge, lsbp_menge_offen").Replace("<<PlatzhalterJoins>>", string.Empty).Replace("<<PlatzhalterWhere>>", @"lsbp_ls_artikel = @LieferscheinBarcode 
      AND (lsbp_key_fili_an IS NULL OR lsbp_key_fili_an = @KeyFili)").Replace("<<PlatzhalterGroupBy>>", string.Empty);
        }

        private string _ErsetzePlatzhalterFuerLagerplatzbarcode()
        {
            // The storage-location and article searches require lsbp_key_fili_an = @KeyFili, so
            // positions without a receiving branch are not found. They add two subqueries that
            // pick the grps row with grps_int_pos = 1 of the article's size group, which
            // _ErstelleGroesse uses as its fallback.
            return TfLieferscheinStatementFabrik.SqlSelectLagerplatz.Replace("<<PlatzhalterFilialfilter>>", @" 					   AND lsbp_key_fili_an = @KeyFili")
                .Replace("<<PlatzhalterFelder>>", @"        , lsbp_key_lsbp, lsbp_menge, lsbp_menge_offen,
          (SELECT grps_pos_ref FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_pos_ref,
		  (SELECT grps_druck FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_druck")
                .Replace("<<PlatzhalterJoins>>", string.Empty).Replace("<<PlatzhalterWhere>>", "lage_lagerplatz = @LagerplatzBarcode");
        }

        private string _ErsetzePlatzhalterFuerIposbarcode()
        {
            // Only the WHERE clause differs from the EAN search; it matches the article and
            // variant keys taken from the parsed barcode.
            return TfLieferscheinStatementFabrik.SqlSelectArtikel.Replace("<<PlatzhalterFilialfilter>>", @" 					   AND lsbp_key_fili_an = @KeyFili")
                .Replace("<<PlatzhalterFelder>>", @"        , lsbp_key_lsbp, lsbp_menge, lsbp_menge_offen,
          (SELECT grps_pos_ref FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_pos_ref,
		  (SELECT grps_druck FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_druck")
                .Replace("<<PlatzhalterJoins>>", string.Empty).Replace("<<PlatzhalterWhere>>", "agru_key_agru = @KeyAgru \r\n      AND aaus_key_aaus = @KeyAaus");
        }

        private string _ErsetzePlatzhalterFuerFremdbarcode()
        {
            // The LEFT JOIN to aean combined with the WHERE on aean_ean13_bereinigt keeps only
            // variants that have a matching EAN record, because unmatched rows carry NULL there.
            return TfLieferscheinStatementFabrik.SqlSelectArtikel.Replace("<<PlatzhalterFilialfilter>>", @" 					   AND lsbp_key_fili_an = @KeyFili")
                .Replace("<<PlatzhalterFelder>>", @"        , lsbp_key_lsbp, lsbp_menge, lsbp_menge_offen,
          (SELECT grps_pos_ref FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_pos_ref,
		  (SELECT grps_druck FROM dbo.grps WHERE grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_int_pos = 1) AS grps_druck")
                .Replace("<<PlatzhalterJoins>>", @"     LEFT JOIN dbo.aean ON aean_mandant = agru_mandant AND aean_key_agru = agru_key_agru AND aean_key_aaus = aaus_key_aaus")
                .Replace("<<PlatzhalterWhere>>", "aean_ean13_bereinigt = @Barcode");
        }

        private IDataParameter[] _ErstelleParameterFuerLagerplatzBarcode(ServerParameter serverParameter, string lagerplatzBarcode, int keyFili)
        {
            // The parameter names must match the fragments inserted by
            // _ErsetzePlatzhalterFuerLagerplatzbarcode; @Mandant is taken from the server
            // parameters.
            var parameter = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@LagerplatzBarcode", lagerplatzBarcode),
                Abfragen.ErzeugeParameter("@KeyFili", keyFili)
            };
            return parameter;
        }

        private IDataParameter[] _ErstelleParameterFuerLieferscheinBarcode(ServerParameter serverParameter, string lieferscheinBarcode, int keyFili)
        {
            var parameter = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@LieferscheinBarcode", lieferscheinBarcode),
                Abfragen.ErzeugeParameter("@KeyFili", keyFili)
            };
            return parameter;
        }

        private IDataParameter[] _ErstelleParameterFuerFremdbarcode(ServerParameter serverParameter, string barcode, int keyFili)
        {
            // The scanned text is passed through EntferneFuehrendeNullen before it is compared
            // with aean_ean13_bereinigt.
            var parameterList = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Barcode", barcode.EntferneFuehrendeNullen()),
                Abfragen.ErzeugeParameter("@KeyFili", keyFili)
            };
            return parameterList;
        }

        private IDataParameter[] _ErstelleParameterFuerIposbarcode(ServerParameter serverParameter, IposBarcode iposBarcode, int keyFili)
        {
            // Only KeyAgru and KeyAaus of the parsed barcode are used; its Mandant and PosRef are
            // ignored, so all sizes of the variant are returned and the client comes from
            // ServerParameter.
            var parameterList = new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@KeyAgru", iposBarcode.KeyAgru),
                Abfragen.ErzeugeParameter("@KeyAaus", iposBarcode.KeyAaus),
                Abfragen.ErzeugeParameter("@KeyFili", keyFili)
            };
            return parameterList;
        }
        
        /// <summary>
        /// Definiert die SQL-Statements, die nicht auf den automatisch generierten SQL-Statements basieren.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // No statements are registered here; every query is assembled per call by the
            // _ErsetzePlatzhalter methods.
            return;
        }

        /// <summary>
        /// Prüft, ob die für die Schlüssel benötigten Felder der übergebene Instanz gefüllt sind.
        /// </summary>
        /// <param name="element">Eine Instanz des zu überprüfenden Datenobjekts.</param>
        protected override void _PruefeSchluesselFelder(TfLieferschein element)
        {
            // Key checks are not available for this type, and calling this hook throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Definiert die SQL-Statements, die auf den automatisch generierten SQL-Satements basieren.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // This method defines no generated insert, update, delete or select statements.
            return;
        }

        /// <summary>
        /// Erstellt eine ParameterListe für das Löschen von Daten im Datenbestand.
        /// </summary>
        /// <param name="element">Ein <see cref="TfLieferschein"/>-Objekt.</param>
        /// <returns>
        /// Eine Liste mit übergebenen Parameterwerten.
        /// </returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(TfLieferschein element)
        {
            // Building deletion parameters throws, like the key check above.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Erstellt eine ParameterListe für das Speichern von Änderungen im Datenbestand.
        /// </summary>
        /// <param name="element">Ein <see cref="TfLieferschein"/>-Objekt.</param>
        /// <returns>
        /// Eine Liste mit übergebenen Parameterwerten.
        /// </returns>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(TfLieferschein element)
        {
            // Building save parameters throws as well, so this mapper offers no write path of its
            // own.
            throw new NotSupportedException();
        }
    }

}
