/*
 * Maps rows of the dbo.afsk table to Afsk objects and back by filling in the SQL texts, key check,
 * row reader and parameter builders that DatenMapper expects. A row is identified by four columns:
 * afsk_Sortiment, afsk_key_aaus, afsk_key_agru and afsk_mandant. The placeholder names in the
 * statements and in the two parameter methods must agree exactly. Element checks are handed to
 * AfskPruefung.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AfskMapper : DatenMapper<Afsk>, IAfskMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Returns only the afsk_mandant column, one row for each afsk row of that client.
            _SqlSelectKurzliste =
                "SELECT afsk_mandant FROM dbo.afsk WHERE afsk_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                "SELECT * FROM dbo.afsk WHERE afsk_mandant = @Mandant";
            // Selects one row by the four-column key. _SqlDelete and _SqlUpdate use the same
            // condition.
            _SqlSelectEinen =
                "SELECT * FROM dbo.afsk WHERE afsk_Sortiment = @AfskSortiment " +
                "  AND afsk_key_aaus = @AfskKeyAaus " +
                "  AND afsk_key_agru = @AfskKeyAgru " +
                "  AND afsk_mandant = @AfskMandant";
            _SqlDelete =
                "DELETE FROM dbo.afsk WHERE afsk_Sortiment = @AfskSortiment " +
                "  AND afsk_key_aaus = @AfskKeyAaus " +
                "  AND afsk_key_agru = @AfskKeyAgru " +
                "  AND afsk_mandant = @AfskMandant";
            // Changes the five non-key columns: Bez, Menge, editor, Editdat and EANNr. The key
            // columns can only be matched here, never changed.
            _SqlUpdate =
                " UPDATE dbo.afsk " +
                "   SET afsk_Bez = @AfskBez," +
                "       afsk_Menge = @AfskMenge," +
                "       afsk_editor = @AfskEditor," +
                "       afsk_Editdat = @AfskEditdat," +
                "       afsk_EANNr = @AfskEANNr" +
                " WHERE afsk_Sortiment = @AfskSortiment " +
                "  AND afsk_key_aaus = @AfskKeyAaus " +
                "  AND afsk_key_agru = @AfskKeyAgru " +
                "  AND afsk_mandant = @AfskMandant";
            // The nine columns and values pair up by position, so both lists must keep the same
            // order.
            _SqlInsert =
                "INSERT dbo.afsk (afsk_Sortiment, afsk_key_aaus, afsk_key_agru, afsk_mandant, " +
                "  afsk_Bez, afsk_Menge, afsk_editor, afsk_Editdat, " +
                "  afsk_EANNr) VALUES (@AfskSortiment, @AfskKeyAaus, @AfskKeyAgru, @AfskMandant, " +
                "  @AfskBez, @AfskMenge, @AfskEditor, @AfskEditdat, " +
                "  @AfskEANNr)";
            // Deletes every afsk row of the given client at once.
            _SqlDeleteFuerFilter =
                "DELETE FROM dbo.afsk WHERE afsk_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Afsk element)
        {
            // Any of sortiment, key_aaus or mandant at zero or below raises an ArgumentException
            // with no message. afsk_key_agru is left unchecked.
            if (element.afsk_sortiment <= 0 || element.afsk_key_aaus <= 0 ||
                element.afsk_mandant <= 0)
            { throw new ArgumentException(); }
        }

        /// <summary>
        /// Builds an Afsk from one result row, reading each column as the type of its field. It
        /// sets Status to Gueltig.
        /// </summary>
        public override Afsk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            Afsk abbildung = new Afsk();

            abbildung.afsk_sortiment = _ErmittleWert<short>(datensatz, "afsk_Sortiment");
            abbildung.afsk_key_aaus = _ErmittleWert<byte>(datensatz, "afsk_key_aaus");
            abbildung.afsk_key_agru = _ErmittleWert<int>(datensatz, "afsk_key_agru");
            abbildung.afsk_mandant = _ErmittleWert<byte>(datensatz, "afsk_mandant");
            abbildung.afsk_bez = _ErmittleWert<string>(datensatz, "afsk_Bez");
            abbildung.afsk_menge = _ErmittleWert<int>(datensatz, "afsk_Menge");
            abbildung.afsk_editor = _ErmittleWert<short>(datensatz, "afsk_editor");
            abbildung.afsk_editdat = _ErmittleWert<DateTime>(datensatz, "afsk_Editdat");
            abbildung.afsk_eannr = _ErmittleWert<string>(datensatz, "afsk_EANNr");
            abbildung.Status = ElementStatus.Gueltig;

            return abbildung;
        }

        /// <summary>
        /// Provides all nine placeholders needed by the INSERT and by the SET and WHERE parts of
        /// the UPDATE.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Afsk element)
        {
            List<IDataParameter> parameters = new List<IDataParameter>();

            parameters.Add(Abfragen.ErzeugeParameter("@AfskSortiment", element.afsk_sortiment));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskKeyAaus", element.afsk_key_aaus));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskKeyAgru", element.afsk_key_agru));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskMandant", element.afsk_mandant));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskBez", element.afsk_bez));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskMenge", element.afsk_menge));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskEditor", element.afsk_editor));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskEditdat", element.afsk_editdat));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskEANNr", element.afsk_eannr));


            return parameters.ToArray();
        }

        /// <summary>
        /// Provides the four key placeholders used by the DELETE and single-row SELECT.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Afsk element)
        {
            List<IDataParameter> parameters = new List<IDataParameter>();

            parameters.Add(Abfragen.ErzeugeParameter("@AfskSortiment", element.afsk_sortiment));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskKeyAaus", element.afsk_key_aaus));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskKeyAgru", element.afsk_key_agru));
            parameters.Add(Abfragen.ErzeugeParameter("@AfskMandant", element.afsk_mandant));


            return parameters.ToArray();
        }

        /// <summary>
        /// Overwrites AktuelleFehlermeldungen with the result of a new AfskPruefung for this
        /// element.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Afsk element)
        {
            this.AktuelleFehlermeldungen = new AfskPruefung().Pruefe(element);
        }
    }
}
