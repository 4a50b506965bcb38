/*
 * Looks up article records (EpArtikel) for a scanned barcode, a label barcode or a
 * storage-location barcode by building SQL from templates and reading the rows into article
 * objects. The SELECT templates are set up once in _DefiniereZusaetzlicheSqlStatements. Each
 * lookup then fills the template's <<PlatzhalterJoins>> and <<PlatzhalterWhere>> markers according
 * to the barcode kind, builds matching parameters, and runs the statement through the base class's
 * _HoleElementeFuer, which turns each row into an object via ErzeugeDatenObjektAus. Barcode
 * lookups keep the first row. Some overloads also take a price date and a branch key, which select
 * a dated, branch-specific price instead of today's central one.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using GlobaleDefinitionen.WebService;

using ElvoNex.GlobaleDefinitionen;
using ElvoNex;

namespace ElvoNex.Datenzugriff
{
    public class EpArtikelAnfrageMapper : DatenMapper<EpArtikel>, IEpArtikelAnfrageMapper
    {
        /// <summary>
        /// SQL templates assigned in _DefiniereZusaetzlicheSqlStatements; the two EpArtikel
        /// templates still contain the placeholder markers and must go through one of the
        /// _ErsetzePlatzhalter methods before they are run.
        /// </summary>
        private string _SqlSelectEpArtikel;
        private string _SqlSelectLagerplatzArtikel;
        private string _SqlSelectEpArtikelMitVkSollVkNeu;

        public EpArtikelAnfrageMapper()
        {
        }

        /// <summary>
        /// This mapper only reads: no key fields are checked here, and the save and delete
        /// parameter lists further down return null.
        /// </summary>
        protected override void _PruefeSchluesselFelder(EpArtikel element)
        {
        }

        /// <summary>
        /// All three queries feed this one mapper, but their column sets differ: the location query
        /// has no price, size or PosRef columns, and VkSoll, VkNeu, VkRedu and PreisDatum exist
        /// only in the dated-price query. Every alias is still read here.
        /// </summary>
        public override EpArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var artikel = new EpArtikel();

            artikel.Mandant = _ErmittleWert<byte>(datensatz, "Mandant");
            artikel.Artikelnummer = _ErmittleWert<string>(datensatz, "Artikelnummer");
            artikel.Hersteller = _ErmittleWert<string>(datensatz, "Hersteller");
            artikel.Herstellerartikelnr = _ErmittleWert<string>(datensatz, "Herstellerartikelnr");
            artikel.Modell = _ErmittleWert<string>(datensatz, "Modell");
            artikel.Bildname = _ErmittleWert<string>(datensatz, "Bildname");
			artikel.VkAkt = _ErmittleWert<decimal>(datensatz, "VkAkt");
			artikel.Groesse = _ErmittleWert<string>(datensatz, "Groesse");
            artikel.KeyAgru = _ErmittleWert<int>(datensatz, "KeyAgru");
			artikel.KeyAaus = _ErmittleWert<byte>(datensatz, "KeyAaus");
			artikel.PosRef = _ErmittleWert<byte>(datensatz, "PosRef");
			artikel.Lagerplatz = _ErmittleWert<string>(datensatz, "Lagerplatz");
			artikel.VkSoll = _ErmittleWert<decimal>(datensatz, "VkSoll");
			// VkNeu is read from the same arvk_vk_akt column as VkAkt (see the alias in
			// _SqlSelectEpArtikelMitVkSollVkNeu).
			artikel.VkNeu = _ErmittleWert<decimal>(datensatz, "VkNeu");
			artikel.VkRedu = _ErmittleWert<decimal>(datensatz, "VkRedu");
			artikel.PreisDatum = _ErmittleWert<DateTime>(datensatz, "PreisDatum");

            // Marks the object as coming from the database rather than newly created.
            artikel.Status = ElementStatus.Geladen;

            return artikel;
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
			// Starts from the location table and left-joins variants, articles and suppliers, so
			// one location barcode can yield several articles. It carries no price or size columns
			// and has no placeholders, so it runs as written.
			_SqlSelectLagerplatzArtikel = @"
   SELECT DISTINCT agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_libez AS Modell, 
          aaus_bild_name AS Bildname,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          lage_lagerplatz AS Lagerplatz
     FROM dbo.lage
     LEFT JOIN dbo.aaus ON aaus_mandant = lage_mandant AND aaus_lagerplatz = lage_lagerplatz
	 LEFT JOIN dbo.agru ON agru_mandant = lage_mandant AND agru_key_agru = aaus_key_agru
     LEFT JOIN dbo.lief ON lief_mandant = lage_mandant AND lief_key_lief = agru_key_lief
    WHERE lage_mandant = @Mandant
      AND agru_deldat IS NULL
	  AND lage_lagerplatz = @LagerplatzBarcode";

            // Base template using today's price. The arek join picks the price record dated on the
            // latest day on or before GETDATE(). Among that day's records it takes the smallest
            // pos_ref that is at least the size's grps_pos_ref. Example: size pos_ref 3 and
            // records with pos_ref 1, 4 and 6 on that day gives 4. arvk is then joined on that
            // pos_ref and date for branch 0. A row without a matching grps or arek record drops
            // out, because these are inner joins.
            _SqlSelectEpArtikel = @"
   SELECT DISTINCT agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_libez AS Modell, 
          aaus_bild_name AS Bildname,
          arvk_vk_akt AS VkAkt,
          grps_druck AS Groesse,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          grps_pos_ref AS PosRef,
          aaus_lagerplatz AS Lagerplatz
     FROM dbo.agru
     JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru
     JOIN dbo.lief ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief
<<PlatzhalterJoins>>
JOIN dbo.arek 
       ON arek_mandant  = agru_mandant
      AND arek_key_agru = agru_key_agru  
      AND arek_key_aaus = aaus_key_aaus
      AND arek_pos_ref  = (SELECT MIN(B.arek_pos_ref) FROM dbo.arek B
                            WHERE B.arek_mandant  = agru_mandant
                              AND B.arek_key_agru = agru_key_agru
                              AND B.arek_key_aaus = aaus_key_aaus
                              AND B.arek_pos_ref >= grps_pos_ref
                              AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
                                                            FROM dbo.arek 
                                                           WHERE arek_mandant  = agru_mandant 
                                                             AND arek_key_agru = agru_key_agru
                                                             AND arek_key_aaus = aaus_key_aaus
                                                             AND arek_ab      <= GETDATE())) = 0)
      AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
                                    FROM dbo.arek 
                                   WHERE arek_mandant  = agru_mandant 
                                     AND arek_key_agru = agru_key_agru
                                     AND arek_key_aaus = aaus_key_aaus
                                     AND arek_ab      <= GETDATE())) = 0
     JOIN dbo.arvk
       ON arvk_mandant  = agru_mandant
      AND arvk_key_agru = agru_key_agru  
      AND arvk_key_aaus = aaus_key_aaus
      AND arvk_key_fili = 0
      AND arvk_pos_ref  = arek_pos_ref
      AND arvk_ab       = arek_ab 
    WHERE agru_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
";

            // Same shape as the base template, with three differences. The size bound is @PosRef
            // and the cutoff date is @Preisdatum instead of GETDATE(). Prices for branch 0 and for
            // @KeyFili are both allowed. ORDER BY arvk_key_fili DESC puts a branch row ahead of
            // the central row, so callers taking the first row get the branch price when one
            // exists (for example, KeyFili 7 sorts before 0).
            _SqlSelectEpArtikelMitVkSollVkNeu = @"
   SELECT DISTINCT agru_mandant AS Mandant,
          agru_anr AS Artikelnummer, 
          lief_kurz AS Hersteller, 
          aaus_lianr AS Herstellerartikelnr,
          agru_libez AS Modell, 
          aaus_bild_name AS Bildname,
          arvk_vk_akt AS VkAkt,
          grps_druck AS Groesse,
          agru_key_agru AS KeyAgru,
          aaus_key_aaus AS KeyAaus,
          grps_pos_ref AS PosRef,
          aaus_lagerplatz AS Lagerplatz,
		  arvk_vk_soll AS VkSoll,
		  arvk_vk_akt AS VkNeu,
          arvk_key_fili,
          arvk_vk_redu AS VkRedu,
          arvk_ab AS PreisDatum
     FROM dbo.agru
     JOIN dbo.aaus ON aaus_mandant = agru_mandant AND aaus_key_agru = agru_key_agru
     JOIN dbo.lief ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief
<<PlatzhalterJoins>>
JOIN dbo.arek 
       ON arek_mandant  = agru_mandant
      AND arek_key_agru = agru_key_agru  
      AND arek_key_aaus = aaus_key_aaus
      AND arek_pos_ref  = (SELECT MIN(B.arek_pos_ref) 
                            FROM dbo.arek B
                            WHERE B.arek_mandant  = agru_mandant
                              AND B.arek_key_agru = agru_key_agru
                              AND B.arek_key_aaus = aaus_key_aaus
                              AND b.arek_pos_ref >= @PosRef
                              AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
                                                            FROM dbo.arek 
                                                           WHERE arek_mandant  = agru_mandant 
                                                             AND arek_key_agru = agru_key_agru
                                                             AND arek_key_aaus = aaus_key_aaus
                                                             AND arek_ab      <= @Preisdatum)) = 0)
      AND DATEDIFF(DAY, arek_ab, (SELECT MAX(arek_ab) 
                                    FROM dbo.arek 
                                   WHERE arek_mandant  = agru_mandant 
                                     AND arek_key_agru = agru_key_agru
                                     AND arek_key_aaus = aaus_key_aaus
                                     AND arek_ab      <= @Preisdatum)) = 0
    JOIN dbo.arvk
       ON arvk_mandant  = agru_mandant
      AND arvk_key_agru = agru_key_agru  
      AND arvk_key_aaus = arek_key_aaus
      AND arvk_key_fili IN (0, @KeyFili)
      AND arvk_pos_ref  = arek_pos_ref
      AND arvk_ab       = arek_ab
    WHERE agru_mandant = @Mandant
      AND agru_deldat IS NULL
      AND <<PlatzhalterWhere>>
    ORDER BY arvk_key_fili DESC 
";
		}

        /// <summary>
        /// Takes only one path: if the text parses as a valid IposBarcode, it is looked up by its
        /// keys, otherwise it is treated as an external EAN. Returns null when nothing matches.
        /// </summary>
        public EpArtikel HoleArtikelFuer(ServerParameter serverParameter, string barcode)
        {
            var iposBarcode = new IposBarcode(barcode);

            if (iposBarcode.IstGueltig() == false)
            {
                return _HoleArtikelFuerFremdbarcode(serverParameter, barcode);
            }
            else
            {
                return _HoleArtikelFuerIposbarcode(serverParameter, iposBarcode);
            }
        }

    /// <summary>
    /// Unlike HoleArtikelFuer, both lookups are tried and each hit that passes _IstGueltig is
    /// collected. The list therefore holds 0, 1 or 2 articles, with the IPOS hit first.
    /// </summary>
    public List<EpArtikel> HoleArtikelFuerBarcode(ServerParameter serverParameter, string barcode)
    {
      var artikelListe = new List<EpArtikel>();

      var iposBarcode = new IposBarcode(barcode);
      var artikel = iposBarcode.IstGueltig()
                      ? _HoleArtikelFuerIposbarcode(serverParameter, iposBarcode)
                      : null;

      if (_IstGueltig(artikel))
      {
        artikelListe.Add(artikel);
      }

      // The external-barcode lookup runs even after a successful IPOS hit, because the same digits
      // may also be stored as an EAN.
      artikel = _HoleArtikelFuerFremdbarcode(serverParameter, barcode);

      if (_IstGueltig(artikel))
      {
        artikelListe.Add(artikel);
      }

      return artikelListe;
    }

    public List<EpArtikel> HoleArtikelFuerBarcode(ServerParameter serverParameter, string barcode, DateTime preisdatum, int keyFili)
    {
      var artikelListe = new List<EpArtikel>();

      var iposBarcode = new IposBarcode(barcode);
      var artikel = iposBarcode.IstGueltig()
                      ? _HoleArtikelFuerIposbarcode(serverParameter, iposBarcode, preisdatum, keyFili)
                      : null;

      if (_IstGueltig(artikel))
      {
        artikelListe.Add(artikel);
      }

      artikel = _HoleArtikelFuerFremdbarcode(serverParameter, barcode, preisdatum, keyFili);

      if (_IstGueltig(artikel))
      {
        artikelListe.Add(artikel);
      }

      return artikelListe;
    }

    /// <summary>
    /// Rejects null, objects whose own IstGueltig() is false, and objects with an empty or
    /// whitespace article number.
    /// </summary>
    private bool _IstGueltig(EpArtikel artikel)
        {
            return artikel != null
                && artikel.IstGueltig()
                && string.IsNullOrWhiteSpace(artikel.Artikelnummer) == false;
        }

        private EpArtikel _HoleArtikelFuerFremdbarcode(ServerParameter serverParameter, string barcode)
        {
            var preisDatumDummy = DateTime.MinValue;
            const int keyFiliDummy = 0;
            var sqlStatementWithPlatzhalters = _ErsetzePlatzhalterFuerFremdbarcode(_SqlSelectEpArtikel);
            var parameters = _ErstelleParameterFuerFremdbarcode(
                serverParameter,
                barcode,
                preisDatumDummy,
                keyFiliDummy);

            // DISTINCT may still return several rows (for example, several sizes sharing an EAN);
            // only the first is kept, and the result is null when there are none.
            return _HoleElementeFuer(
                    serverParameter,
                    sqlStatementWithPlatzhalters,
                    parameters)
                .FirstOrDefault();
        }

        private EpArtikel _HoleArtikelFuerFremdbarcode(
            ServerParameter serverParameter,
            string barcode,
            DateTime preisdatum,
            int keyFili)
        {
            var sqlStatementWithPlatzhalters = _ErsetzePlatzhalterFuerFremdbarcode(
                _SqlSelectEpArtikelMitVkSollVkNeu);
            // External barcodes carry no position of their own, so @PosRef is replaced textually
            // with the EAN row's aean_pos_ref column. No @PosRef parameter is built for this path.
            sqlStatementWithPlatzhalters = sqlStatementWithPlatzhalters.Replace("@PosRef", "aean_pos_ref");
            var parameters = _ErstelleParameterFuerFremdbarcode(
                serverParameter,
                barcode,
                preisdatum,
                keyFili);

            // Because of ORDER BY arvk_key_fili DESC, the first row is the branch-specific price
            // when both branch and central rows exist.
            return _HoleElementeFuer(
                    serverParameter,
                    sqlStatementWithPlatzhalters,
                    parameters)
                .FirstOrDefault();
        }

        private EpArtikel _HoleArtikelFuerIposbarcode(ServerParameter serverParameter, IposBarcode iposBarcode)
        {
            var preisDatumDummy = DateTime.MinValue;
            const int keyFiliDummy = 0;
            var sqlStatementWithPlatzhalters = _ErsetzePlatzhalterFuerIposbarcode(_SqlSelectEpArtikel);
            var parameters = _ErstelleParameterFuerIposbarcode(
                serverParameter,
                iposBarcode,
                preisDatumDummy,
                keyFiliDummy);

            return _HoleElementeFuer(
                    serverParameter,
                    sqlStatementWithPlatzhalters,
                    parameters)
                .FirstOrDefault();
        }

        private EpArtikel _HoleArtikelFuerIposbarcode(
            ServerParameter serverParameter,
            IposBarcode iposBarcode,
            DateTime preisdatum,
            int keyFili)
        {
            // @PosRef stays a real parameter here, since the parsed barcode supplies it.
            var sqlStatementWithPlatzhalters = _ErsetzePlatzhalterFuerIposbarcode(
                _SqlSelectEpArtikelMitVkSollVkNeu);
            var parameters = _ErstelleParameterFuerIposbarcode(
                serverParameter,
                iposBarcode,
                preisdatum,
                keyFili);

            return _HoleElementeFuer(
                    serverParameter,
                    sqlStatementWithPlatzhalters,
                    parameters)
                .FirstOrDefault();
        }
		/// <summary>
		/// Label lookups use the today's-price base template. The epza table's label barcode
		/// selects the article, and epza_pos_ref selects the size.
		/// </summary>
		public EpArtikel HoleArtikelFuerEtikettenbarcode(ServerParameter serverParameter, string etikettenBarcode)
		{
			var sqlStatementWithPlatzhalters = _ErsetzePlatzhalterFuerEtikettenbarcode();
			var parameters = _ErstelleParameter(serverParameter, etikettenBarcode);

			return _HoleElementeFuer(
					serverParameter,
					sqlStatementWithPlatzhalters,
					parameters)
				.FirstOrDefault();
		}

		/// <summary>
		/// Returns every article at the location, wrapped in an ObservableCollection; the result is
		/// empty, not null, when nothing matches.
		/// </summary>
		public ObservableCollection<EpArtikel> HoleArtikelFuerLagerplatz(ServerParameter serverParameter, string lagerplatzBarcode)
        {
            var parameters = _ErstelleParameterFuerLagerplatzBarcode(serverParameter, lagerplatzBarcode);

            return new ObservableCollection<EpArtikel>(
                _HoleElementeFuer(
                    serverParameter,
                    _SqlSelectLagerplatzArtikel,
                    parameters));
        }

        private IDataParameter[] _ErstelleParameterFuerLagerplatzBarcode(
            ServerParameter serverParameter,
            string lagerplatzBarcode)
        {
            return new IDataParameter[]
                       {
                           Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
						   Abfragen.ErzeugeParameter("@LagerplatzBarcode", lagerplatzBarcode),
                       };
        }

        private string _ErsetzePlatzhalterFuerIposbarcode(string sqlStatement)
        {
            return sqlStatement
                .Replace(
                    "<<PlatzhalterJoins>>",
                    "     LEFT JOIN dbo.grps ON grps_mandant = agru_mandant AND grps_gg = agru_gg")
                .Replace(
                    "<<PlatzhalterWhere>>",
                    "agru_key_agru = @KeyAgru AND arvk_key_aaus = @KeyAaus AND grps_pos_ref = @PosRef");
        }

        /// <summary>
        /// The EAN row supplies the position, and the size row is joined on it. If the EAN has no
        /// matching size row, grps_pos_ref is null, no arek record qualifies and the row is dropped
        /// by the inner join.
        /// </summary>
        private string _ErsetzePlatzhalterFuerFremdbarcode(string sqlStatement)
        {
            return sqlStatement
                .Replace(
                    "<<PlatzhalterJoins>>",
                    "     LEFT JOIN dbo.aean ON aean_mandant = agru_mandant AND aean_key_agru = agru_key_agru AND aean_key_aaus = aaus_key_aaus\r\n" +
                    "     LEFT JOIN dbo.grps ON grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_pos_ref = aean_pos_ref")
                .Replace(
                    "<<PlatzhalterWhere>>",
                    "aean_ean13_bereinigt = @Barcode");
        }

		/// <summary>
		/// The inner join on epza limits results to variants that have a label record. aean is only
		/// a left join, so a missing EAN does not remove the row.
		/// </summary>
		private string _ErsetzePlatzhalterFuerEtikettenbarcode()
		{
			return _SqlSelectEpArtikel
				.Replace("<<PlatzhalterJoins>>",
					"     JOIN dbo.epza ON epza_mandant = agru_mandant AND epza_key_agru = agru_key_agru AND epza_key_aaus = aaus_key_aaus\r\n" +
					"     LEFT JOIN dbo.grps ON grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_pos_ref = epza_pos_ref\r\n" +
					"     LEFT JOIN dbo.aean ON aean_mandant = agru_mandant AND aean_key_agru = agru_key_agru AND aean_key_aaus = aaus_key_aaus AND aean_pos_ref = grps_pos_ref")
					.Replace("<<PlatzhalterWhere>>", "epza_barcode_etikett = @BarcodeEtikett");
		}
		 
        /// <summary>
        /// The barcode is passed through EntferneFuehrendeNullen before being compared with
        /// aean_ean13_bereinigt.
        /// </summary>
        private IDataParameter[] _ErstelleParameterFuerFremdbarcode(ServerParameter serverParameter, string barcode, DateTime preisdatum, int keyFili)
        {
            var parameters = new List<IDataParameter>
                    {
                        Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                        Abfragen.ErzeugeParameter("@Barcode", barcode.EntferneFuehrendeNullen()),
                        Abfragen.ErzeugeParameter("@KeyFili", keyFili),
                    };

            // DateTime.MinValue acts as "no date": @Preisdatum is added only for a real date, so a
            // statement that uses it must receive one.
            if (preisdatum != DateTime.MinValue)
            {
                parameters.Add(Abfragen.ErzeugeParameter("@Preisdatum", preisdatum));
            }
            return parameters.ToArray();
        }

        private IDataParameter[] _ErstelleParameterFuerIposbarcode(
            ServerParameter serverParameter,
            IposBarcode iposBarcode,
            DateTime preisdatum,
            int keyFili)
        {
            var parameters = new List<IDataParameter>
                    {
                        Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                        Abfragen.ErzeugeParameter("@KeyAgru", iposBarcode.KeyAgru),
                        Abfragen.ErzeugeParameter("@KeyAaus", iposBarcode.KeyAaus),
                        Abfragen.ErzeugeParameter("@PosRef", iposBarcode.PosRef),
                        Abfragen.ErzeugeParameter("@KeyFili", keyFili)
                    };

            if (preisdatum != DateTime.MinValue)
            {
                parameters.Add(Abfragen.ErzeugeParameter("@Preisdatum", preisdatum));
            }
            return parameters.ToArray();
        }

        /// <summary>
        /// Parameters for the label query only: the client key and the label barcode as given,
        /// without leading-zero removal.
        /// </summary>
        private IDataParameter[] _ErstelleParameter(
            ServerParameter serverParameter,
            string etikettenBarcode)
        {
            return new IDataParameter[]
			{
				Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
				Abfragen.ErzeugeParameter("@BarcodeEtikett", etikettenBarcode),
			};
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(EpArtikel element)
        {
            return null;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(EpArtikel element)
        {
            return null;
        }
    }
}
