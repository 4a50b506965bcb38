/*
 * Maps the dbo.awal table to Awal objects for the generic DatenMapper base. One group of overrides
 * supplies the SQL texts for select, insert, update, delete and filtered delete. The others turn a
 * data record into an Awal, turn an Awal into named parameters for those texts, check key fields
 * and set the current validation messages. The SQL placeholders and the parameter names built here
 * are matched only by spelling. Renaming or adding a column therefore means changing the SQL text,
 * the reader line and the parameter entry together.
 */
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class AwalMapper : DatenMapper<Awal>, IAwalMapper
    {
        #region Konstruktoren

        #endregion Konstruktoren

        #region IDatenMapper Members

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = @"SELECT awal_mandant FROM dbo.awal WHERE awal_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Reads every column of every row for one @Mandant; note this placeholder is @Mandant,
            // not the @AwalMandant used by the key-based statements below.
            _SqlSelectAlle = @"SELECT * FROM dbo.awal WHERE awal_mandant = @Mandant";
            
            // A single row is identified by seven columns together: posnr, bonpos, bonnr,
            // key_kast, kasse, mandant and key_fili. The same seven placeholders appear in the
            // delete and update statements.
            _SqlSelectEinen = @"SELECT * FROM dbo.awal WHERE awal_posnr = @AwalPosnr
   AND awal_bonpos = @AwalBonpos
   AND awal_bonnr = @AwalBonnr
   AND awal_key_kast = @AwalKeyKast
   AND awal_kasse = @AwalKasse
   AND awal_mandant = @AwalMandant
   AND awal_key_fili = @AwalKeyFili";
            
            // Uses exactly the seven key placeholders, so _ErstelleParameterListeFuerLoeschung
            // must supply those seven names and no others are needed.
            _SqlDelete = @"DELETE FROM dbo.awal WHERE awal_posnr = @AwalPosnr
   AND awal_bonpos = @AwalBonpos
   AND awal_bonnr = @AwalBonnr
   AND awal_key_kast = @AwalKeyKast
   AND awal_kasse = @AwalKasse
   AND awal_mandant = @AwalMandant
   AND awal_key_fili = @AwalKeyFili";
            
            // Updates the 26 non-key columns and locates the row by the seven key columns, so all
            // 33 placeholders must be present in the parameter list from
            // _ErstelleParameterListeFuerSpeicherung. Key columns themselves are never changed by
            // an update.
            _SqlUpdate = @" UPDATE dbo.awal
    SET awal_posart = @AwalPosart,
        awal_key_pers = @AwalKeyPers,
        awal_key_kund = @AwalKeyKund,
        awal_key_agru = @AwalKeyAgru,
        awal_key_aaus = @AwalKeyAaus,
        awal_pos_ref = @AwalPosRef,
        awal_Groesse = @AwalGroesse,
        awal_anr = @AwalAnr,
        awal_Menge = @AwalMenge,
        awal_VK_Soll = @AwalVKSoll,
        awal_VK_Akt = @AwalVKAkt,
        awal_Rabatt = @AwalRabatt,
        awal_Rabatt_bet = @AwalRabattBet,
        awal_Redgru = @AwalRedgru,
        awal_Ausgabe_datum = @AwalAusgabeDatum,
        awal_Rueckgabe_datum = @AwalRueckgabeDatum,
        awal_Offen = @AwalOffen,
        awal_Mahnungsnr = @AwalMahnungsnr,
        awal_Editor = @AwalEditor,
        awal_Editdat = @AwalEditdat,
        awal_menge_offen = @AwalMengeOffen,
        awal_BestNr = @AwalBestNr,
        awal_Best_lfd_nr = @AwalBestLfdNr,
        awal_bebw_nummer = @AwalBebwNummer,
        awal_key_blgk = @AwalKeyBlgk,
        awal_belegnummer = @AwalBelegnummer
  WHERE awal_posnr = @AwalPosnr
   AND awal_bonpos = @AwalBonpos
   AND awal_bonnr = @AwalBonnr
   AND awal_key_kast = @AwalKeyKast
   AND awal_kasse = @AwalKasse
   AND awal_mandant = @AwalMandant
   AND awal_key_fili = @AwalKeyFili";
            
            // Column and VALUES lists are in the same order, 33 entries each; a new column must be
            // added at the same position in both lists, or values land in the wrong column.
            _SqlInsert = @"INSERT dbo.awal (awal_posnr, awal_bonpos, awal_bonnr, awal_key_kast,
  awal_kasse, awal_mandant, awal_key_fili, awal_posart,
  awal_key_pers, awal_key_kund, awal_key_agru, awal_key_aaus,
  awal_pos_ref, awal_Groesse, awal_anr, awal_Menge,
  awal_VK_Soll, awal_VK_Akt, awal_Rabatt, awal_Rabatt_bet,
  awal_Redgru, awal_Ausgabe_datum, awal_Rueckgabe_datum, awal_Offen,
  awal_Mahnungsnr, awal_Editor, awal_Editdat, awal_menge_offen,
  awal_BestNr, awal_Best_lfd_nr, awal_bebw_nummer, awal_key_blgk,
  awal_belegnummer)
VALUES (@AwalPosnr, @AwalBonpos, @AwalBonnr, @AwalKeyKast,
  @AwalKasse, @AwalMandant, @AwalKeyFili, @AwalPosart,
  @AwalKeyPers, @AwalKeyKund, @AwalKeyAgru, @AwalKeyAaus,
  @AwalPosRef, @AwalGroesse, @AwalAnr, @AwalMenge,
  @AwalVKSoll, @AwalVKAkt, @AwalRabatt, @AwalRabattBet,
  @AwalRedgru, @AwalAusgabeDatum, @AwalRueckgabeDatum, @AwalOffen,
  @AwalMahnungsnr, @AwalEditor, @AwalEditdat, @AwalMengeOffen,
  @AwalBestNr, @AwalBestLfdNr, @AwalBebwNummer, @AwalKeyBlgk,
  @AwalBelegnummer)";

            // As written, this removes every row of the given @Mandant; any narrowing by a filter
            // has to be added to this text before it runs.
            _SqlDeleteFuerFilter = @"DELETE FROM dbo.awal WHERE awal_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Awal element)
        {
            // Only awal_kasse and awal_mandant are checked; the other five key columns pass with
            // any value. Both are bytes, so "<= 0" only rejects 0; for example, kasse = 0 throws,
            // while kasse = 1 with mandant = 3 passes.
            if (element.awal_kasse <= 0 ||
			    element.awal_mandant <= 0)
            {
                // No message is passed, so callers get an ArgumentException without any text
                // naming the failing field.
                throw new ArgumentException();
            }
        }
        
        public override Awal ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var result = new Awal();
            
            // Each column is read by name with the type argument giving the target type. Column
            // names keep the table's mixed casing, such as "awal_Groesse" and "awal_VK_Soll",
            // while the Awal properties are all lower case.
            result.awal_posnr = _ErmittleWert<int>(datensatz, "awal_posnr");
			result.awal_bonpos = _ErmittleWert<int>(datensatz, "awal_bonpos");
			result.awal_bonnr = _ErmittleWert<int>(datensatz, "awal_bonnr");
			result.awal_key_kast = _ErmittleWert<int>(datensatz, "awal_key_kast");
			result.awal_kasse = _ErmittleWert<byte>(datensatz, "awal_kasse");
			result.awal_mandant = _ErmittleWert<byte>(datensatz, "awal_mandant");
			result.awal_key_fili = _ErmittleWert<int>(datensatz, "awal_key_fili");
			result.awal_posart = _ErmittleWert<int>(datensatz, "awal_posart");
			result.awal_key_pers = _ErmittleWert<int>(datensatz, "awal_key_pers");
			result.awal_key_kund = _ErmittleWert<int>(datensatz, "awal_key_kund");
			result.awal_key_agru = _ErmittleWert<int>(datensatz, "awal_key_agru");
			// Nullable type arguments are used where the Awal property is nullable; the date
			// columns and awal_Editor are read as non-nullable types.
			result.awal_key_aaus = _ErmittleWert<byte?>(datensatz, "awal_key_aaus");
			result.awal_pos_ref = _ErmittleWert<byte?>(datensatz, "awal_pos_ref");
			result.awal_groesse = _ErmittleWert<string>(datensatz, "awal_Groesse");
			result.awal_anr = _ErmittleWert<string>(datensatz, "awal_anr");
			result.awal_menge = _ErmittleWert<int>(datensatz, "awal_Menge");
			result.awal_vk_soll = _ErmittleWert<decimal>(datensatz, "awal_VK_Soll");
			result.awal_vk_akt = _ErmittleWert<decimal>(datensatz, "awal_VK_Akt");
			result.awal_rabatt = _ErmittleWert<string>(datensatz, "awal_Rabatt");
			result.awal_rabatt_bet = _ErmittleWert<decimal?>(datensatz, "awal_Rabatt_bet");
			result.awal_redgru = _ErmittleWert<string>(datensatz, "awal_Redgru");
			result.awal_ausgabe_datum = _ErmittleWert<DateTime>(datensatz, "awal_Ausgabe_datum");
			result.awal_rueckgabe_datum = _ErmittleWert<DateTime>(datensatz, "awal_Rueckgabe_datum");
			result.awal_offen = _ErmittleWert<bool?>(datensatz, "awal_Offen");
			result.awal_mahnungsnr = _ErmittleWert<string>(datensatz, "awal_Mahnungsnr");
			result.awal_editor = _ErmittleWert<short>(datensatz, "awal_Editor");
			result.awal_editdat = _ErmittleWert<DateTime>(datensatz, "awal_Editdat");
			result.awal_menge_offen = _ErmittleWert<int>(datensatz, "awal_menge_offen");
			result.awal_bestnr = _ErmittleWert<int?>(datensatz, "awal_BestNr");
			result.awal_best_lfd_nr = _ErmittleWert<short?>(datensatz, "awal_Best_lfd_nr");
			result.awal_bebw_nummer = _ErmittleWert<int?>(datensatz, "awal_bebw_nummer");
			result.awal_key_blgk = _ErmittleWert<int?>(datensatz, "awal_key_blgk");
			result.awal_belegnummer = _ErmittleWert<string>(datensatz, "awal_belegnummer");

            // A freshly read object always starts with StatusUnbestimmt, regardless of what the
            // record contains.
            result.Status = ElementStatus.StatusUnbestimmt;

            return result;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Awal element)
        {
            // Serves both insert and update, so it lists all 33 columns; each name is "@" plus the
            // placeholder text and must match the SQL exactly.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "AwalPosnr", element.awal_posnr),
				Abfragen.ErzeugeParameter("@" + "AwalBonpos", element.awal_bonpos),
				Abfragen.ErzeugeParameter("@" + "AwalBonnr", element.awal_bonnr),
				Abfragen.ErzeugeParameter("@" + "AwalKeyKast", element.awal_key_kast),
				Abfragen.ErzeugeParameter("@" + "AwalKasse", element.awal_kasse),
				Abfragen.ErzeugeParameter("@" + "AwalMandant", element.awal_mandant),
				Abfragen.ErzeugeParameter("@" + "AwalKeyFili", element.awal_key_fili),
				Abfragen.ErzeugeParameter("@" + "AwalPosart", element.awal_posart),
				Abfragen.ErzeugeParameter("@" + "AwalKeyPers", element.awal_key_pers),
				Abfragen.ErzeugeParameter("@" + "AwalKeyKund", element.awal_key_kund),
				Abfragen.ErzeugeParameter("@" + "AwalKeyAgru", element.awal_key_agru),
				Abfragen.ErzeugeParameter("@" + "AwalKeyAaus", element.awal_key_aaus),
				Abfragen.ErzeugeParameter("@" + "AwalPosRef", element.awal_pos_ref),
				Abfragen.ErzeugeParameter("@" + "AwalGroesse", element.awal_groesse),
				Abfragen.ErzeugeParameter("@" + "AwalAnr", element.awal_anr),
				Abfragen.ErzeugeParameter("@" + "AwalMenge", element.awal_menge),
				Abfragen.ErzeugeParameter("@" + "AwalVKSoll", element.awal_vk_soll),
				Abfragen.ErzeugeParameter("@" + "AwalVKAkt", element.awal_vk_akt),
				Abfragen.ErzeugeParameter("@" + "AwalRabatt", element.awal_rabatt),
				Abfragen.ErzeugeParameter("@" + "AwalRabattBet", element.awal_rabatt_bet),
				Abfragen.ErzeugeParameter("@" + "AwalRedgru", element.awal_redgru),
				Abfragen.ErzeugeParameter("@" + "AwalAusgabeDatum", element.awal_ausgabe_datum),
				Abfragen.ErzeugeParameter("@" + "AwalRueckgabeDatum", element.awal_rueckgabe_datum),
				Abfragen.ErzeugeParameter("@" + "AwalOffen", element.awal_offen),
				Abfragen.ErzeugeParameter("@" + "AwalMahnungsnr", element.awal_mahnungsnr),
				Abfragen.ErzeugeParameter("@" + "AwalEditor", element.awal_editor),
				Abfragen.ErzeugeParameter("@" + "AwalEditdat", element.awal_editdat),
				Abfragen.ErzeugeParameter("@" + "AwalMengeOffen", element.awal_menge_offen),
				Abfragen.ErzeugeParameter("@" + "AwalBestNr", element.awal_bestnr),
				Abfragen.ErzeugeParameter("@" + "AwalBestLfdNr", element.awal_best_lfd_nr),
				Abfragen.ErzeugeParameter("@" + "AwalBebwNummer", element.awal_bebw_nummer),
				Abfragen.ErzeugeParameter("@" + "AwalKeyBlgk", element.awal_key_blgk),
				Abfragen.ErzeugeParameter("@" + "AwalBelegnummer", element.awal_belegnummer),
			};
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Awal element)
        {
            // Only the seven key values are sent; these match the placeholders of _SqlDelete one
            // to one.
            return new IDataParameter[] {
				Abfragen.ErzeugeParameter("@" + "AwalPosnr", element.awal_posnr),
				Abfragen.ErzeugeParameter("@" + "AwalBonpos", element.awal_bonpos),
				Abfragen.ErzeugeParameter("@" + "AwalBonnr", element.awal_bonnr),
				Abfragen.ErzeugeParameter("@" + "AwalKeyKast", element.awal_key_kast),
				Abfragen.ErzeugeParameter("@" + "AwalKasse", element.awal_kasse),
				Abfragen.ErzeugeParameter("@" + "AwalMandant", element.awal_mandant),
				Abfragen.ErzeugeParameter("@" + "AwalKeyFili", element.awal_key_fili),
			};
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Awal element)
        {
            // Replaces the whole message list with the result of a new AwalPruefung on every call,
            // so earlier messages are not kept.
            AktuelleFehlermeldungen = new AwalPruefung().Pruefe(element);
        }

        #endregion IDatenMapper Members
    }
}
