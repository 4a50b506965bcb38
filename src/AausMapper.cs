/*
 * Supplies the DatenMapper base with the statements for dbo.aaus and with the conversions between
 * its rows and Aaus objects. The base constructor calls _DefiniereGenerierteSqlStatements, and
 * HoleAlle, Speichere and Loesche later run those statements with the parameters built here.
 * Objects read back carry ElementStatus.Geladen, so saving one of them runs _SqlUpdate, not
 * _SqlInsert.
 */
using System;
using System.Data;
using ElvoNex.Datenzugriff.Vorlagen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Maps rows of dbo.aaus, the variants of an article; keyed by client, agru key and aaus key.
    /// </summary>
    public class AausMapper : DatenMapper<Aaus>, IAausMapper, IDatenObjektErzeuger<Aaus>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The statement already has a WHERE, so the base appends any filter condition with
            // AND.
            _SqlSelectAlle = "SELECT * FROM dbo.aaus WHERE aaus_mandant = @Mandant";
            // Insert and update share one parameter list, so every name used in either statement
            // must come from _ErstelleParameterListeFuerSpeicherung.
            _SqlInsert =
                "INSERT dbo.aaus (aaus_mandant, aaus_key_agru, aaus_key_aaus, aaus_lianr, aaus_farbe, aaus_editor, aaus_editdat) " +
                "VALUES (@AausMandant, @AausKeyAgru, @AausKeyAaus, @AausLianr, @AausFarbe, @AausEditor, @AausEditdat)";
            // The three key columns only select the row; lianr, farbe, editor and editdat are the
            // values it changes.
            _SqlUpdate =
                "UPDATE dbo.aaus SET aaus_lianr = @AausLianr, aaus_farbe = @AausFarbe, aaus_editor = @AausEditor, aaus_editdat = @AausEditdat " +
                "WHERE aaus_mandant = @AausMandant AND aaus_key_agru = @AausKeyAgru AND aaus_key_aaus = @AausKeyAaus";
            _SqlDelete =
                "DELETE FROM dbo.aaus WHERE aaus_mandant = @AausMandant AND aaus_key_agru = @AausKeyAgru AND aaus_key_aaus = @AausKeyAaus";
        }

        /// <summary>
        /// Replaces the executor the base constructor created; all later statements of this mapper,
        /// including list processing created afterwards, run through it.
        /// </summary>
        public void SetAbfrage(IAbfragenAusfuehrer abfrage)
        {
            Abfragen = abfrage;
        }

        /// <summary>
        /// Columns are read by name, so a NULL or missing aaus_farbe becomes null and a NULL
        /// aaus_editor becomes 0.
        /// </summary>
        public override Aaus ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Aaus
            {
                aaus_mandant = _ErmittleWert<byte>(datensatz, "aaus_mandant"),
                aaus_key_agru = _ErmittleWert<int>(datensatz, "aaus_key_agru"),
                aaus_key_aaus = _ErmittleWert<byte>(datensatz, "aaus_key_aaus"),
                aaus_lianr = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                aaus_farbe = _ErmittleWert<string>(datensatz, "aaus_farbe"),
                aaus_editor = _ErmittleWert<short>(datensatz, "aaus_editor"),
                aaus_editdat = _ErmittleWert<DateTime>(datensatz, "aaus_editdat"),
                Status = ElementStatus.Geladen
            };
        }

        /// <summary>
        /// Only client and agru key must be positive; aaus_key_aaus is not checked, so 0 passes.
        /// The exception leaves Speichere and Loesche before any statement runs.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Aaus element)
        {
            if (element.aaus_mandant <= 0 || element.aaus_key_agru <= 0) throw new ArgumentException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Aaus element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@AausMandant", element.aaus_mandant),
                Abfragen.ErzeugeParameter("@AausKeyAgru", element.aaus_key_agru),
                Abfragen.ErzeugeParameter("@AausKeyAaus", element.aaus_key_aaus),
                Abfragen.ErzeugeParameter("@AausLianr", element.aaus_lianr),
                Abfragen.ErzeugeParameter("@AausFarbe", element.aaus_farbe),
                Abfragen.ErzeugeParameter("@AausEditor", element.aaus_editor),
                Abfragen.ErzeugeParameter("@AausEditdat", element.aaus_editdat)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Aaus element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@AausMandant", element.aaus_mandant),
                Abfragen.ErzeugeParameter("@AausKeyAgru", element.aaus_key_agru),
                Abfragen.ErzeugeParameter("@AausKeyAaus", element.aaus_key_aaus)
            };
        }
    }
}
