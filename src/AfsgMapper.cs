/*
 * Maps rows of the dbo.afsg table to Afsg objects and back. It does this by supplying the
 * DatenMapper base class with SQL texts, a key check, a row reader and parameter builders. A row
 * is identified by five columns: afsg_pos_ref, afsg_Sortiment, afsg_key_aaus, afsg_key_agru and
 * afsg_mandant. The parameter names built below must match the placeholders in these statements,
 * so a column added on one side has to be added on the other. Checking a whole element is handed
 * to AfsgPruefung.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AfsgMapper : DatenMapper<Afsg>, IAfsgMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Returns only the afsg_mandant column, one row for each afsg row of that client.
            _SqlSelectKurzliste =
                "SELECT afsg_mandant FROM dbo.afsg WHERE afsg_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                "SELECT * FROM dbo.afsg WHERE afsg_mandant = @Mandant";
            // Finds one row by the full five-column key. _SqlDelete and _SqlUpdate repeat the same
            // WHERE clause, and both parameter methods below supply all five key placeholders.
            _SqlSelectEinen =
                "SELECT * FROM dbo.afsg WHERE afsg_pos_ref = @AfsgPosRef " +
                "  AND afsg_Sortiment = @AfsgSortiment " +
                "  AND afsg_key_aaus = @AfsgKeyAaus " +
                "  AND afsg_key_agru = @AfsgKeyAgru " +
                "  AND afsg_mandant = @AfsgMandant";
            _SqlDelete =
                "DELETE FROM dbo.afsg WHERE afsg_pos_ref = @AfsgPosRef " +
                "  AND afsg_Sortiment = @AfsgSortiment " +
                "  AND afsg_key_aaus = @AfsgKeyAaus " +
                "  AND afsg_key_agru = @AfsgKeyAgru " +
                "  AND afsg_mandant = @AfsgMandant";
            // Only the six non-key columns change. The key columns sit in the WHERE clause, so an
            // UPDATE cannot move a row to another key.
            _SqlUpdate =
                " UPDATE dbo.afsg " +
                "   SET afsg_Menge = @AfsgMenge," +
                "       afsg_editor = @AfsgEditor," +
                "       afsg_Editdat = @AfsgEditdat," +
                "       afsg_ek_brutto = @AfsgEkBrutto," +
                "       afsg_EK_Lief = @AfsgEKLief," +
                "       afsg_ek_waehr = @AfsgEkWaehr" +
                " WHERE afsg_pos_ref = @AfsgPosRef " +
                "  AND afsg_Sortiment = @AfsgSortiment " +
                "  AND afsg_key_aaus = @AfsgKeyAaus " +
                "  AND afsg_key_agru = @AfsgKeyAgru " +
                "  AND afsg_mandant = @AfsgMandant";
            // The eleven columns and values pair up by position, so both lists must keep the same
            // order.
            _SqlInsert =
                "INSERT dbo.afsg (afsg_pos_ref, afsg_Sortiment, afsg_key_aaus, afsg_key_agru, " +
                "  afsg_mandant, afsg_Menge, afsg_editor, afsg_Editdat, " +
                "  afsg_ek_brutto, afsg_EK_Lief, afsg_ek_waehr) VALUES (@AfsgPosRef, @AfsgSortiment, @AfsgKeyAaus, @AfsgKeyAgru, " +
                "  @AfsgMandant, @AfsgMenge, @AfsgEditor, @AfsgEditdat, " +
                "  @AfsgEkBrutto, @AfsgEKLief, @AfsgEkWaehr)";
            // Removes every afsg row of one client in a single statement.
            _SqlDeleteFuerFilter =
                "DELETE FROM dbo.afsg WHERE afsg_mandant = @Mandant";
        }

        /// <summary>
        /// Throws an ArgumentException with no message when pos_ref, sortiment, key_aaus or mandant
        /// is zero or negative. afsg_key_agru is not checked, so an element with key_agru 0 passes.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Afsg element)
        {
            if (element.afsg_pos_ref <= 0 || element.afsg_sortiment <= 0 ||
                element.afsg_key_aaus <= 0 || element.afsg_mandant <= 0)
            { throw new ArgumentException(); }
        }

        /// <summary>
        /// Reads each column as the .NET type of its field: byte, short, int, DateTime, nullable
        /// decimal or string. It then marks the new object as Gueltig. Every named column must be
        /// in the result set, which SELECT * provides.
        /// </summary>
        public override Afsg ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            Afsg abbildung = new Afsg();

            abbildung.afsg_pos_ref = _ErmittleWert<byte>(datensatz, "afsg_pos_ref");
            abbildung.afsg_sortiment = _ErmittleWert<short>(datensatz, "afsg_Sortiment");
            abbildung.afsg_key_aaus = _ErmittleWert<byte>(datensatz, "afsg_key_aaus");
            abbildung.afsg_key_agru = _ErmittleWert<int>(datensatz, "afsg_key_agru");
            abbildung.afsg_mandant = _ErmittleWert<byte>(datensatz, "afsg_mandant");
            abbildung.afsg_menge = _ErmittleWert<int>(datensatz, "afsg_Menge");
            abbildung.afsg_editor = _ErmittleWert<short>(datensatz, "afsg_editor");
            abbildung.afsg_editdat = _ErmittleWert<DateTime>(datensatz, "afsg_Editdat");
            abbildung.afsg_ek_brutto = _ErmittleWert<decimal?>(datensatz, "afsg_ek_brutto");
            abbildung.afsg_ek_lief = _ErmittleWert<decimal?>(datensatz, "afsg_EK_Lief");
            abbildung.afsg_ek_waehr = _ErmittleWert<string>(datensatz, "afsg_ek_waehr");
            abbildung.Status = ElementStatus.Gueltig;

            return abbildung;
        }

        /// <summary>
        /// Supplies all eleven placeholders, which cover the INSERT values and both the SET and
        /// WHERE parts of the UPDATE, so one list fits either statement.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Afsg element)
        {
            List<IDataParameter> parameters = new List<IDataParameter>();

            parameters.Add(Abfragen.ErzeugeParameter("@AfsgPosRef", element.afsg_pos_ref));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgSortiment", element.afsg_sortiment));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgKeyAaus", element.afsg_key_aaus));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgKeyAgru", element.afsg_key_agru));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgMandant", element.afsg_mandant));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgMenge", element.afsg_menge));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgEditor", element.afsg_editor));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgEditdat", element.afsg_editdat));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgEkBrutto", element.afsg_ek_brutto));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgEKLief", element.afsg_ek_lief));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgEkWaehr", element.afsg_ek_waehr));


            return parameters.ToArray();
        }

        /// <summary>
        /// Supplies only the five key placeholders, which are all that the DELETE and single-row
        /// SELECT texts use.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Afsg element)
        {
            List<IDataParameter> parameters = new List<IDataParameter>();

            parameters.Add(Abfragen.ErzeugeParameter("@AfsgPosRef", element.afsg_pos_ref));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgSortiment", element.afsg_sortiment));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgKeyAaus", element.afsg_key_aaus));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgKeyAgru", element.afsg_key_agru));
            parameters.Add(Abfragen.ErzeugeParameter("@AfsgMandant", element.afsg_mandant));


            return parameters.ToArray();
        }

        /// <summary>
        /// Each call replaces AktuelleFehlermeldungen with the result of a fresh AfsgPruefung, so
        /// messages from an earlier element are not kept.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Afsg element)
        {
            this.AktuelleFehlermeldungen = new AfsgPruefung().Pruefe(element);
        }
    }
}
