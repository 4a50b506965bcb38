/*
 * Maps the dbo.bafs table to Bafs objects for the DatenMapper base and adds two queries that
 * select bafs rows by whether matching dbo.bpla rows exist. The bpla lookup links on mandant,
 * bestnr, lfd_nr, key_agru and key_aaus. One query additionally requires a given supplier order
 * number; the other requires that no such bpla row exists at all. The remaining overrides supply
 * the standard SQL texts, the record-to-object mapping, the parameter lists, the key check and the
 * validation messages.
 */
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Data;

namespace ElvoNex.Datenzugriff
{
	public class BafsMapper : DatenMapper<Bafs>, IBafsMapper
    {
		#region Konstruktoren

		#endregion Konstruktoren

		#region Eigene Methoden

		/// <summary>
		/// Both statement fields are null until _DefiniereZusaetzlicheSqlStatements assigns them.
		/// </summary>
		private string _SqlHoleAlleFuerAuftragsNrLieferant;
		private string _SqlHoleAlleOhneAuftragsNrLieferant;

		public IList<Bafs> HoleAlleFuerAuftragsNrLieferant(
			ServerParameter parameter, IList<Filterkriterium> filter,
			string auftragsnr)
		{
			// Converts the filter into _FilterWandler.Parameterliste first; the supplier order
			// number is added to that same list afterwards, so both end up in one parameter array.
			_WandleFilterkriterien(parameter, filter);
			_FilterWandler.Parameterliste.Add("@AuftragsNrLieferant", auftragsnr);

			var filterParameterliste = Abfragen.ErzeugeParameterAus(_FilterWandler.Parameterliste);
			// The filter conditions are appended to the supplier-order statement text before it
			// runs.
			var modfizierterStatementText =
					_ErgaenzeStatementUmFilter(_SqlHoleAlleFuerAuftragsNrLieferant);

			return _FuehreSqlStatementAus(parameter, filterParameterliste, modfizierterStatementText);
		}

		public IList<Bafs> HoleAlleOhneAuftragsNrLieferant(
			ServerParameter parameter, IList<Filterkriterium> filter)
		{
			// Unlike the method above, this needs no extra parameter, so it goes through the
			// general filter path with its own statement text.
			return _HoleAlleFuerFilter(parameter, filter, _SqlHoleAlleOhneAuftragsNrLieferant);
		}

		#endregion Eigene Methoden

		#region IDatenMapper Members

		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			_SqlSelectKurzliste = @"SELECT bafs_mandant FROM dbo.bafs WHERE bafs_mandant = @Mandant";

			// A bafs row qualifies when at least one bpla row with the same five linking columns
			// carries the given @AuftragsNrLieferant. bpla_pos_ref and bpla_key_fili are not part
			// of the link, so bpla rows differing only there also count.
			_SqlHoleAlleFuerAuftragsNrLieferant = @"
SELECT * FROM dbo.bafs 
 WHERE bafs_mandant = @Mandant
   AND EXISTS (SELECT * FROM dbo.bpla 
                WHERE bpla_mandant = bafs_mandant 
                  AND bpla_bestnr = bafs_bestnr 
                  AND bpla_lfd_nr = bafs_lfd_nr 
                  AND bpla_key_agru = bafs_key_agru 
                  AND bpla_key_aaus = bafs_key_aaus
                  AND bpla_auftragsnr_lieferant = @AuftragsNrLieferant)
";
			// Returns bafs rows with no bpla row for the five linking columns at all. The supplier
			// order number is not checked, so a bpla row whose number is NULL still excludes the
			// bafs row.
			_SqlHoleAlleOhneAuftragsNrLieferant = @"
SELECT * FROM dbo.bafs 
 WHERE bafs_mandant = @Mandant
   AND NOT EXISTS (SELECT * FROM dbo.bpla 
                    WHERE bpla_mandant = bafs_mandant 
                      AND bpla_bestnr = bafs_bestnr 
                      AND bpla_lfd_nr = bafs_lfd_nr 
                      AND bpla_key_agru = bafs_key_agru 
                      AND bpla_key_aaus = bafs_key_aaus)
";
		}

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.bafs WHERE bafs_mandant = @Mandant";
            
            // A single row is identified by six columns: pos_ref, lfd_nr, key_aaus, key_agru,
            // mandant and bestnr.
            _SqlSelectEinen = @"SELECT * FROM dbo.bafs WHERE bafs_pos_ref = @BafsPosRef
   AND bafs_lfd_nr = @BafsLfdNr
   AND bafs_key_aaus = @BafsKeyAaus
   AND bafs_key_agru = @BafsKeyAgru
   AND bafs_mandant = @BafsMandant
   AND bafs_bestnr = @BafsBestnr";
            
            _SqlDelete = @"DELETE FROM dbo.bafs WHERE bafs_pos_ref = @BafsPosRef
   AND bafs_lfd_nr = @BafsLfdNr
   AND bafs_key_aaus = @BafsKeyAaus
   AND bafs_key_agru = @BafsKeyAgru
   AND bafs_mandant = @BafsMandant
   AND bafs_bestnr = @BafsBestnr";
            
            // Only the five non-key columns can change; the six key columns locate the row.
            _SqlUpdate = @" UPDATE dbo.bafs
    SET bafs_fs_nr = @BafsFsNr,
        bafs_fs_name = @BafsFsName,
        bafs_menge = @BafsMenge,
        bafs_statusBEST = @BafsStatusBEST,
        bafs_ean = @BafsEan
  WHERE bafs_pos_ref = @BafsPosRef
   AND bafs_lfd_nr = @BafsLfdNr
   AND bafs_key_aaus = @BafsKeyAaus
   AND bafs_key_agru = @BafsKeyAgru
   AND bafs_mandant = @BafsMandant
   AND bafs_bestnr = @BafsBestnr";
            
            _SqlInsert = @"INSERT dbo.bafs (bafs_pos_ref, bafs_lfd_nr, bafs_key_aaus, bafs_key_agru,
  bafs_mandant, bafs_bestnr, bafs_fs_nr, bafs_fs_name,
  bafs_menge, bafs_statusBEST, bafs_ean)
VALUES (@BafsPosRef, @BafsLfdNr, @BafsKeyAaus, @BafsKeyAgru,
  @BafsMandant, @BafsBestnr, @BafsFsNr, @BafsFsName,
  @BafsMenge, @BafsStatusBEST, @BafsEan)";

            _SqlDeleteFuerFilter = @"DELETE FROM dbo.bafs WHERE bafs_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Bafs element)
        {
            // key_agru and bestnr are not checked. pos_ref, key_aaus and mandant are bytes, so
            // only 0 is rejected there; lfd_nr is a short, so negative values are rejected too.
            if (element.bafs_pos_ref <= 0 ||
			    element.bafs_lfd_nr <= 0 ||
			    element.bafs_key_aaus <= 0 ||
			    element.bafs_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }
        
        public override Bafs ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var result = new Bafs();
            
            // The type arguments must match the Bafs property types; only bafs_menge is read as
            // nullable.
            result.bafs_pos_ref = _ErmittleWert<byte>(datensatz, "bafs_pos_ref");
			result.bafs_lfd_nr = _ErmittleWert<short>(datensatz, "bafs_lfd_nr");
			result.bafs_key_aaus = _ErmittleWert<byte>(datensatz, "bafs_key_aaus");
			result.bafs_key_agru = _ErmittleWert<int>(datensatz, "bafs_key_agru");
			result.bafs_mandant = _ErmittleWert<byte>(datensatz, "bafs_mandant");
			result.bafs_bestnr = _ErmittleWert<int>(datensatz, "bafs_bestnr");
			result.bafs_fs_nr = _ErmittleWert<byte>(datensatz, "bafs_fs_nr");
			result.bafs_fs_name = _ErmittleWert<string>(datensatz, "bafs_fs_name");
			result.bafs_menge = _ErmittleWert<decimal?>(datensatz, "bafs_menge");
			result.bafs_statusbest = _ErmittleWert<byte>(datensatz, "bafs_statusBEST");
			result.bafs_ean = _ErmittleWert<string>(datensatz, "bafs_ean");

            // A freshly read object always starts with StatusUnbestimmt.
            result.Status = ElementStatus.StatusUnbestimmt;

            return result;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Bafs element)
        {
            // Lists all 11 columns, because the same array feeds both insert and update.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "BafsPosRef", element.bafs_pos_ref),
				Abfragen.ErzeugeParameter("@" + "BafsLfdNr", element.bafs_lfd_nr),
				Abfragen.ErzeugeParameter("@" + "BafsKeyAaus", element.bafs_key_aaus),
				Abfragen.ErzeugeParameter("@" + "BafsKeyAgru", element.bafs_key_agru),
				Abfragen.ErzeugeParameter("@" + "BafsMandant", element.bafs_mandant),
				Abfragen.ErzeugeParameter("@" + "BafsBestnr", element.bafs_bestnr),
				Abfragen.ErzeugeParameter("@" + "BafsFsNr", element.bafs_fs_nr),
				Abfragen.ErzeugeParameter("@" + "BafsFsName", element.bafs_fs_name),
				Abfragen.ErzeugeParameter("@" + "BafsMenge", element.bafs_menge),
				Abfragen.ErzeugeParameter("@" + "BafsStatusBEST", element.bafs_statusbest),
				Abfragen.ErzeugeParameter("@" + "BafsEan", element.bafs_ean),
			};
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Bafs element)
        {
            // Supplies exactly the six key placeholders used by _SqlDelete.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "BafsPosRef", element.bafs_pos_ref),
				Abfragen.ErzeugeParameter("@" + "BafsLfdNr", element.bafs_lfd_nr),
				Abfragen.ErzeugeParameter("@" + "BafsKeyAaus", element.bafs_key_aaus),
				Abfragen.ErzeugeParameter("@" + "BafsKeyAgru", element.bafs_key_agru),
				Abfragen.ErzeugeParameter("@" + "BafsMandant", element.bafs_mandant),
				Abfragen.ErzeugeParameter("@" + "BafsBestnr", element.bafs_bestnr),
			};
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Bafs element)
        {
            // A new BafsPruefung result replaces any earlier messages.
            AktuelleFehlermeldungen = new BafsPruefung().Pruefe(element);
        }

		#endregion IDatenMapper Members
	
    }
}
