/*
 * Maps rows of dbo.fsor, keyed by mandant, editor and position, to Fsor objects and back, and
 * supplies the SQL text and parameter lists that the DatenMapper base class works with. The
 * @Fsor... placeholders are filled from an element's fields, while @Mandant and @Editor come from
 * the ServerParameter. ErmittleNaechstePositionFuer adds one query that yields the next free
 * position for one mandant and editor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class FsorMapper : DatenMapper <Fsor>, IFsorMapper
    {
        #region felder

        /// <summary>
        /// Query text for ErmittleNaechstePositionFuer; it is assigned in
        /// _DefiniereZusaetzlicheSqlStatements and stays null until that method has run.
        /// </summary>
        private string _SqlSelectNaechstePosition;

        #endregion

        #region abgeleitete Methoden

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = "SELECT fsor_mandant FROM dbo.fsor WHERE fsor_mandant = @Mandant";

            // The next position is the highest existing one plus 1, or 1 when the editor has no
            // rows, because ISNULL turns the empty MAX into 0. For example, positions 1, 2 and 5
            // give 6. TinyInt holds 0 to 255, like the byte fsor_position, so a highest position
            // of 255 gives 256, which does not fit.
            _SqlSelectNaechstePosition = @"SELECT CONVERT(TinyInt, ISNULL(MAX(fsor_position), 0) + 1) fsor_position
  FROM dbo.fsor
 WHERE fsor_mandant = @Mandant
   AND fsor_editor  = @Editor";
        }

        #endregion

        #region öffentliche Schnittstelle (jenseits der Basismethoden)

        /// <summary>
        /// The aggregate query returns a row even for an editor without entries, so the 0 fallback
        /// below applies only when the statement yields no element at all.
        /// </summary>
        public byte ErmittleNaechstePositionFuer( ServerParameter serverParameter )
        {
            IList <Fsor> ergebnis = _FuehreSqlStatementAus( serverParameter,
                                                            _FsorFilter( serverParameter ),
                                                            _SqlSelectNaechstePosition );

            return ergebnis.FirstOrDefault() != null ? ergebnis.FirstOrDefault().fsor_position : (byte) 0;
        }

        #endregion

        #region hilfsmethoden

        /// <summary>
        /// Both placeholders of the next-position query come from the caller's server parameters,
        /// not from an element.
        /// </summary>
        private IDataParameter[] _FsorFilter( ServerParameter serverParameter )
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter( "@Mandant", serverParameter.Mandant ),
                           Abfragen.ErzeugeParameter( "@Editor", serverParameter.Editor )
                       };
        }

        #endregion

        #region generiertes SQL

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // _SqlSelectAlle and _SqlDeleteFuerFilter use @Mandant rather than @FsorMandant, so
            // their value cannot come from the element parameter lists below, which define only
            // @Fsor... names.
            _SqlSelectAlle = "SELECT * FROM dbo.fsor WHERE fsor_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * FROM dbo.fsor"
                              + " WHERE fsor_mandant = @FsorMandant"
                              + "   AND fsor_editor = @FsorEditor"
                              + "   AND fsor_position = @FsorPosition";

            _SqlDelete = "DELETE FROM dbo.fsor"
                         + " WHERE fsor_mandant = @FsorMandant"
                         + "   AND fsor_editor = @FsorEditor"
                         + "   AND fsor_position = @FsorPosition";

            // The key columns are only used to find the row and are never updated, so changing an
            // element's mandant, editor or position does not move an existing row.
            _SqlUpdate = " UPDATE dbo.fsor"
                         + "    SET fsor_bez = @FsorBez,"
                         + "        fsor_mengen = @FsorMengen,"
                         + "        fsor_favorit = @FsorFavorit,"
                         + "        fsor_editdat = @FsorEditdat"
                         + " WHERE fsor_mandant = @FsorMandant"
                         + "   AND fsor_editor = @FsorEditor"
                         + "   AND fsor_position = @FsorPosition";

            _SqlInsert = "INSERT dbo.fsor (fsor_mandant, fsor_editor, fsor_position, fsor_bez,"
                         + "   fsor_mengen, fsor_favorit, fsor_editdat)"
                         + " VALUES (@FsorMandant, @FsorEditor, @FsorPosition, @FsorBez,"
                         + "   @FsorMengen, @FsorFavorit, @FsorEditdat)";

            _SqlDeleteFuerFilter = "DELETE FROM dbo.fsor WHERE fsor_mandant = @Mandant";
        }

        /// <summary>
        /// All three key parts must be positive. This rejects position 0, which matches the
        /// next-position query starting at 1. The exception carries no message.
        /// </summary>
        protected override void _PruefeSchluesselFelder( Fsor element )
        {
            if ( element.fsor_mandant <= 0 ||
                 element.fsor_editor <= 0 ||
                 element.fsor_position <= 0 )
            {
                throw new ArgumentException();
            }
        }

        public override Fsor ErzeugeDatenObjektAus( IDataRecord datensatz )
        {
            var ab = new Fsor();
            ab.fsor_mandant = _ErmittleWert <byte>( datensatz, "fsor_mandant" );
            ab.fsor_editor = _ErmittleWert <short>( datensatz, "fsor_editor" );
            ab.fsor_position = _ErmittleWert <byte>( datensatz, "fsor_position" );
            ab.fsor_bez = _ErmittleWert <string>( datensatz, "fsor_bez" );
            ab.fsor_mengen = _ErmittleWert <string>( datensatz, "fsor_mengen" );
            ab.fsor_favorit = _ErmittleWert <bool>( datensatz, "fsor_favorit" );
            ab.fsor_editdat = _ErmittleWert <DateTime>( datensatz, "fsor_editdat" );
            // A freshly read object starts as unchanged.
            ab.Status = ElementStatus.Unveraendert;
            return ab;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung( Fsor element )
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter( "@FsorMandant", element.fsor_mandant ),
                           Abfragen.ErzeugeParameter( "@FsorEditor", element.fsor_editor ),
                           Abfragen.ErzeugeParameter( "@FsorPosition", element.fsor_position ),
                           Abfragen.ErzeugeParameter( "@FsorBez", element.fsor_bez ),
                           Abfragen.ErzeugeParameter( "@FsorMengen", element.fsor_mengen ),
                           Abfragen.ErzeugeParameter( "@FsorFavorit", element.fsor_favorit ),
                           Abfragen.ErzeugeParameter( "@FsorEditdat", element.fsor_editdat )
                       };
        }

        /// <summary>
        /// Only the key columns are passed, matching the WHERE clauses of _SqlDelete and
        /// _SqlSelectEinen.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung( Fsor element )
        {
            return new[]
                       {
                           Abfragen.ErzeugeParameter( "@FsorMandant", element.fsor_mandant ),
                           Abfragen.ErzeugeParameter( "@FsorEditor", element.fsor_editor ),
                           Abfragen.ErzeugeParameter( "@FsorPosition", element.fsor_position )
                       };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer( Fsor element )
        {
            // The result of a new FsorPruefung replaces whatever messages the property held
            // before.
            AktuelleFehlermeldungen = new FsorPruefung().Pruefe( element );
        }

        #endregion
    }
}
