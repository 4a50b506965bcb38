/*
 * Maps the dbo.bpla table to Bpla objects for the DatenMapper base. It adds a bulk delete by order
 * number that spares bpla rows still referenced from dbo.bpag. LoescheFuer wraps that delete,
 * catches any exception and reports the outcome as a FehlerObjekt instead of throwing. The
 * remaining overrides supply the standard SQL texts, the mapping, the parameter lists, the key
 * check and the validation messages.
 */
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class BplaMapper : DatenMapper<Bpla>, IBplaMapper
    {
        #region Konstruktoren

        #endregion Konstruktoren

        #region Eigene Methoden

        /// <summary>
        /// Null until _DefiniereZusaetzlicheSqlStatements assigns it.
        /// </summary>
        private string _SqlLoescheFuerBestellNummer;

        /// <summary>
        /// Never rethrows. On failure it appends a message to the current error messages and
        /// returns a FehlerObjekt carrying the full exception text; on success it returns one built
        /// without arguments.
        /// </summary>
        public FehlerObjekt LoescheFuer(ServerParameter serverParameter, int bestellNummer)
        {
            try
            {
                _LoescheFuer(serverParameter, bestellNummer);
            }
            catch (Exception ex)
            {
                _ErweitereAktuelleFehlermeldungenUm(
                    $"Unbekannter Fehler:\r\n{ex.Message}");

                return new FehlerObjekt(ex.ToString());
            }

            return new FehlerObjekt();
        }

        private void _LoescheFuer(ServerParameter serverParameter, int bestellNummer)
        {
            // Mandant comes from the server parameter, not from the caller, so the delete is
            // always limited to the current Mandant.
            var parameterListe = _ErzeugeParameterListe(serverParameter, bestellNummer);
            Abfragen.FuehreStatementAus(
                serverParameter, _SqlLoescheFuerBestellNummer, parameterListe, CommandType.Text);
        }

        private IDataParameter[] _ErzeugeParameterListe(ServerParameter serverParameter, int bestNr)
        {
            // The lower-case "@bestnr" matches the placeholder in _SqlLoescheFuerBestellNummer,
            // not the "@BplaBestnr" name used by the standard statements.
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@bestnr", bestNr)
            };
        }

        #endregion Eigene Methoden

        #region IDatenMapper Members

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste =
                @"SELECT bpla_mandant FROM dbo.bpla WHERE bpla_mandant = @Mandant";

            // Deletes all rows of the order, except those with a bpag row that matches on all
            // seven key columns. For example, if an order has rows lfd_nr 1 and 2 and only row 1
            // has a bpag match, only row 2 is removed.
            _SqlLoescheFuerBestellNummer = @"DELETE FROM dbo.bpla 
   WHERE bpla_mandant = @Mandant 
     AND bpla_bestnr  = @bestnr 
     AND NOT EXISTS (SELECT bpag_mandant 
                       FROM dbo.bpag 
                      WHERE bpla_mandant  = bpag_mandant
					    AND bpla_pos_ref  = bpag_pos_ref
					    AND bpla_key_fili = bpag_key_fili
					    AND bpla_lfd_nr   = bpag_lfd_nr
					    AND bpla_key_aaus = bpag_key_aaus
					    AND bpla_key_agru = bpag_key_agru
					    AND bpla_bestnr   = bpag_bestnr)";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = @"SELECT * FROM dbo.bpla WHERE bpla_mandant = @Mandant";
            
            _SqlSelectEinen = @"SELECT * FROM dbo.bpla WHERE bpla_mandant = @BplaMandant
   AND bpla_bestnr = @BplaBestnr
   AND bpla_lfd_nr = @BplaLfdNr
   AND bpla_key_agru = @BplaKeyAgru
   AND bpla_key_aaus = @BplaKeyAaus
   AND bpla_key_fili = @BplaKeyFili
   AND bpla_pos_ref = @BplaPosRef";
            
            _SqlDelete = @"DELETE FROM dbo.bpla WHERE bpla_mandant = @BplaMandant
   AND bpla_bestnr = @BplaBestnr
   AND bpla_lfd_nr = @BplaLfdNr
   AND bpla_key_agru = @BplaKeyAgru
   AND bpla_key_aaus = @BplaKeyAaus
   AND bpla_key_fili = @BplaKeyFili
   AND bpla_pos_ref = @BplaPosRef";
            
            // Only bpla_auftragsnr_lieferant can change; all seven other columns form the key in
            // the WHERE clause.
            _SqlUpdate = @" UPDATE dbo.bpla
    SET bpla_auftragsnr_lieferant = @BplaAuftragsnrLieferant
  WHERE bpla_mandant = @BplaMandant
   AND bpla_bestnr = @BplaBestnr
   AND bpla_lfd_nr = @BplaLfdNr
   AND bpla_key_agru = @BplaKeyAgru
   AND bpla_key_aaus = @BplaKeyAaus
   AND bpla_key_fili = @BplaKeyFili
   AND bpla_pos_ref = @BplaPosRef";
            
            _SqlInsert = @"INSERT dbo.bpla (bpla_mandant, bpla_bestnr, bpla_lfd_nr, bpla_key_agru,
  bpla_key_aaus, bpla_key_fili, bpla_pos_ref, bpla_auftragsnr_lieferant)
VALUES (@BplaMandant, @BplaBestnr, @BplaLfdNr, @BplaKeyAgru,
  @BplaKeyAaus, @BplaKeyFili, @BplaPosRef, @BplaAuftragsnrLieferant)";

            _SqlDeleteFuerFilter = @"DELETE FROM dbo.bpla WHERE bpla_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Bpla element)
        {
            // bestnr, key_agru and key_fili are not checked. mandant, key_aaus and pos_ref are
            // bytes, so only 0 is rejected; lfd_nr is a short, so negatives fail too.
            if (element.bpla_mandant <= 0 ||
			    element.bpla_lfd_nr <= 0 ||
			    element.bpla_key_aaus <= 0 ||
			    element.bpla_pos_ref <= 0)
            {
                throw new ArgumentException();
            }
        }
        
        public override Bpla ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var result = new Bpla();
            
            result.bpla_mandant = _ErmittleWert<byte>(datensatz, "bpla_mandant");
			result.bpla_bestnr = _ErmittleWert<int>(datensatz, "bpla_bestnr");
			result.bpla_lfd_nr = _ErmittleWert<short>(datensatz, "bpla_lfd_nr");
			result.bpla_key_agru = _ErmittleWert<int>(datensatz, "bpla_key_agru");
			result.bpla_key_aaus = _ErmittleWert<byte>(datensatz, "bpla_key_aaus");
			result.bpla_key_fili = _ErmittleWert<int>(datensatz, "bpla_key_fili");
			result.bpla_pos_ref = _ErmittleWert<byte>(datensatz, "bpla_pos_ref");
			result.bpla_auftragsnr_lieferant = _ErmittleWert<string>(datensatz, 
                "bpla_auftragsnr_lieferant");

            // A freshly read object always starts with StatusUnbestimmt.
            result.Status = ElementStatus.StatusUnbestimmt;

            return result;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Bpla element)
        {
            // Eight entries, covering the seven key columns plus the supplier order number, as
            // needed by both insert and update.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "BplaMandant", element.bpla_mandant),
				Abfragen.ErzeugeParameter("@" + "BplaBestnr", element.bpla_bestnr),
				Abfragen.ErzeugeParameter("@" + "BplaLfdNr", element.bpla_lfd_nr),
				Abfragen.ErzeugeParameter("@" + "BplaKeyAgru", element.bpla_key_agru),
				Abfragen.ErzeugeParameter("@" + "BplaKeyAaus", element.bpla_key_aaus),
				Abfragen.ErzeugeParameter("@" + "BplaKeyFili", element.bpla_key_fili),
				Abfragen.ErzeugeParameter("@" + "BplaPosRef", element.bpla_pos_ref),
				Abfragen.ErzeugeParameter("@" + "BplaAuftragsnrLieferant", element.bpla_auftragsnr_lieferant)
			};
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Bpla element)
        {
            // Exactly the seven key placeholders of _SqlDelete.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "BplaMandant", element.bpla_mandant),
				Abfragen.ErzeugeParameter("@" + "BplaBestnr", element.bpla_bestnr),
				Abfragen.ErzeugeParameter("@" + "BplaLfdNr", element.bpla_lfd_nr),
				Abfragen.ErzeugeParameter("@" + "BplaKeyAgru", element.bpla_key_agru),
				Abfragen.ErzeugeParameter("@" + "BplaKeyAaus", element.bpla_key_aaus),
				Abfragen.ErzeugeParameter("@" + "BplaKeyFili", element.bpla_key_fili),
				Abfragen.ErzeugeParameter("@" + "BplaPosRef", element.bpla_pos_ref)
			};
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Bpla element)
        {
            // Replaces the messages with a fresh BplaPruefung result, whereas LoescheFuer appends
            // to them.
            AktuelleFehlermeldungen = new BplaPruefung().Pruefe(element);
        }

        #endregion IDatenMapper Members
    }
}
