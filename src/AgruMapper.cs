/*
 * Supplies the DatenMapper base with statements for dbo.agru, the conversions between its rows and
 * Agru objects, and one extra query for an article number. The base constructor calls
 * _DefiniereGenerierteSqlStatements, which also fills _SqlLetzteArtikelnummer, so
 * HoleLetzteArtikelnummer can run right after construction. Reads mark objects
 * ElementStatus.Geladen, so Speichere updates them instead of inserting.
 */
using System;
using System.Data;
using ElvoNex.Datenzugriff.Vorlagen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Maps rows of dbo.agru, the base data of an article; keyed by client and agru key.
    /// </summary>
    public class AgruMapper : DatenMapper<Agru>, IAgruMapper, IDatenObjektErzeuger<Agru>
    {
        /// <summary>
        /// Filled in _DefiniereGenerierteSqlStatements and run by HoleLetzteArtikelnummer.
        /// </summary>
        private string _SqlLetzteArtikelnummer;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.agru WHERE agru_mandant = @Mandant";
            _SqlInsert =
                "INSERT dbo.agru (agru_mandant, agru_key_agru, agru_anr, agru_libez, agru_key_saison, agru_key_lief, agru_editor, agru_editdat) " +
                "VALUES (@AgruMandant, @AgruKeyAgru, @AgruAnr, @AgruLibez, @AgruKeySaison, @AgruKeyLief, @AgruEditor, @AgruEditdat)";
            _SqlUpdate =
                "UPDATE dbo.agru SET agru_anr = @AgruAnr, agru_libez = @AgruLibez, agru_key_saison = @AgruKeySaison, " +
                "agru_key_lief = @AgruKeyLief, agru_editor = @AgruEditor, agru_editdat = @AgruEditdat " +
                "WHERE agru_mandant = @AgruMandant AND agru_key_agru = @AgruKeyAgru";
            _SqlDelete = "DELETE FROM dbo.agru WHERE agru_mandant = @AgruMandant AND agru_key_agru = @AgruKeyAgru";
            // Yields the article number of the most recently edited row without a delete date, not
            // the highest number: rows "A7" edited at 10:00 and "A3" edited at 11:00 give "A3".
            _SqlLetzteArtikelnummer =
                "SELECT TOP 1 agru_anr FROM dbo.agru WHERE agru_mandant = @Mandant AND agru_deldat IS NULL ORDER BY agru_editdat DESC";
        }

        public void SetAbfrage(IAbfragenAusfuehrer abfrage)
        {
            Abfragen = abfrage;
        }

        public string HoleLetzteArtikelnummer(ServerParameter serverParameter)
        {
            // Throws ArgumentNullException for a missing server parameter before any query runs,
            // and records it in _ServerParameter otherwise.
            _PruefeServerParameter(serverParameter);
            object ergebnis = Abfragen.ErmittleWertAusStatement(serverParameter, _SqlLetzteArtikelnummer,
                new[] { Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) });
            // ExecuteScalar yields null when no row matches and DBNull when agru_anr is NULL; both
            // become null, any other value becomes its string.
            return ergebnis == null || ergebnis is DBNull ? null : Convert.ToString(ergebnis);
        }

        /// <summary>
        /// Reads by column name; missing or NULL columns give null for strings and 0 for numbers,
        /// and the object is marked ElementStatus.Geladen.
        /// </summary>
        public override Agru ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Agru
            {
                agru_mandant = _ErmittleWert<byte>(datensatz, "agru_mandant"),
                agru_key_agru = _ErmittleWert<int>(datensatz, "agru_key_agru"),
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                agru_libez = _ErmittleWert<string>(datensatz, "agru_libez"),
                agru_key_saison = _ErmittleWert<short>(datensatz, "agru_key_saison"),
                agru_key_lief = _ErmittleWert<int>(datensatz, "agru_key_lief"),
                agru_editor = _ErmittleWert<short>(datensatz, "agru_editor"),
                agru_editdat = _ErmittleWert<DateTime>(datensatz, "agru_editdat"),
                Status = ElementStatus.Geladen
            };
        }

        /// <summary>
        /// Client and agru key must both be positive; otherwise Speichere and Loesche throw before
        /// running a statement.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Agru element)
        {
            if (element.agru_mandant <= 0 || element.agru_key_agru <= 0) throw new ArgumentException();
        }

        /// <summary>
        /// One list serves both _SqlInsert and _SqlUpdate, so it carries every column either
        /// statement names.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Agru element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@AgruMandant", element.agru_mandant),
                Abfragen.ErzeugeParameter("@AgruKeyAgru", element.agru_key_agru),
                Abfragen.ErzeugeParameter("@AgruAnr", element.agru_anr),
                Abfragen.ErzeugeParameter("@AgruLibez", element.agru_libez),
                Abfragen.ErzeugeParameter("@AgruKeySaison", element.agru_key_saison),
                Abfragen.ErzeugeParameter("@AgruKeyLief", element.agru_key_lief),
                Abfragen.ErzeugeParameter("@AgruEditor", element.agru_editor),
                Abfragen.ErzeugeParameter("@AgruEditdat", element.agru_editdat)
            };
        }

        /// <summary>
        /// Only the two key columns, matching the WHERE of _SqlDelete.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Agru element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@AgruMandant", element.agru_mandant),
                Abfragen.ErzeugeParameter("@AgruKeyAgru", element.agru_key_agru)
            };
        }
    }
}
