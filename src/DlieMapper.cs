/*
 * Maps rows of the dlie table to Dlie objects and back by supplying the generic DatenMapper<Dlie>
 * base with SQL texts, a record-to-object conversion, parameter arrays for saving and deleting, a
 * key check and a validation step. A row is identified by mandant, job number and bkor number
 * together, so the single-row select, update and delete filter on all three. The list, short-list
 * and bulk-delete statements filter on mandant alone. Parameter names built below must match the
 * placeholders in these SQL texts.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// DatenMapper für Tabelle: <see cref="Dlie"/>
    /// </summary>
    public class DlieMapper : DatenMapper<Dlie>, IDlieMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list reads only the mandant column and binds @Mandant, not the
            // @DlieMandant name used by the key statements.
            _SqlSelectKurzliste = "SELECT dlie_mandant FROM dbo.dlie WHERE dlie_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.dlie WHERE dlie_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM dlie WHERE dlie_mandant = @DlieMandant   AND dlie_jobnr = @DlieJobnr   AND dlie_bkor_nummer = @DlieBkorNummer";
            _SqlDelete = "DELETE FROM dlie WHERE dlie_mandant = @DlieMandant   AND dlie_jobnr = @DlieJobnr   AND dlie_bkor_nummer = @DlieBkorNummer";
            // Every column other than editor and edit date belongs to the key, so an update can
            // change only those two; a row whose key values differ is simply not matched.
            _SqlUpdate = " UPDATE dlie    SET dlie_editor = @DlieEditor,        dlie_editdat = @DlieEditdat WHERE dlie_mandant = @DlieMandant   AND dlie_jobnr = @DlieJobnr   AND dlie_bkor_nummer = @DlieBkorNummer";
            _SqlInsert = "INSERT dlie (dlie_mandant, dlie_jobnr, dlie_bkor_nummer, dlie_editor,   dlie_editdat) VALUES (@DlieMandant, @DlieJobnr, @DlieBkorNummer, @DlieEditor,   @DlieEditdat)";
            _SqlDeleteFuerFilter = "DELETE FROM dlie WHERE dlie_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Dlie element)
        {
            // Only the mandant is examined here: zero or less raises an ArgumentException carrying
            // no message.
            if (element.dlie_mandant <= 0)
                throw new ArgumentException();
        }

        /// <summary>
        /// Erzeugt aus einem IDateRecord ein Element des Typs <see cref="Dlie"/>
        /// </summary>
        /// <param name="datensatz"></param>
        /// <returns></returns>
        public override Dlie ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            Dlie element = new Dlie();
            
            // Each type argument fixes the CLR type requested for that column, so it has to agree
            // with what the record holds.
            element.dlie_mandant = _ErmittleWert<Byte>(datensatz, "dlie_mandant");
            element.dlie_jobnr = _ErmittleWert<Int32>(datensatz, "dlie_jobnr");
            element.dlie_bkor_nummer = _ErmittleWert<Int32>(datensatz, "dlie_bkor_nummer");
            element.dlie_editor = _ErmittleWert<Int16>(datensatz, "dlie_editor");
            element.dlie_editdat = _ErmittleWert<DateTime>(datensatz, "dlie_editdat");

            // Marks the object as built from an existing row by giving it ElementStatus.Vorhanden.
            element.Status = ElementStatus.Vorhanden;
            return element;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Dlie element)
        {
            // All five columns are supplied, covering every placeholder of both _SqlInsert and
            // _SqlUpdate, so one array serves either statement.
            IDataParameter[] parameterListe = new IDataParameter[] {
                Abfragen.ErzeugeParameter("@DlieMandant", element.dlie_mandant),
                Abfragen.ErzeugeParameter("@DlieJobnr", element.dlie_jobnr),
                Abfragen.ErzeugeParameter("@DlieBkorNummer", element.dlie_bkor_nummer),
                Abfragen.ErzeugeParameter("@DlieEditor", element.dlie_editor),
                Abfragen.ErzeugeParameter("@DlieEditdat", element.dlie_editdat)
            };
            return parameterListe;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Dlie element)
        {
            // Only the three key columns are needed, matching the placeholders of _SqlDelete and
            // _SqlSelectEinen.
            IDataParameter[] parameterListe = new IDataParameter[] {
                 Abfragen.ErzeugeParameter("@DlieMandant", element.dlie_mandant),
                 Abfragen.ErzeugeParameter("@DlieJobnr", element.dlie_jobnr),
                 Abfragen.ErzeugeParameter("@DlieBkorNummer", element.dlie_bkor_nummer)
             };
            return parameterListe;
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Dlie element)
        {
            // A new DliePruefung is created on each call, and its result replaces the previous
            // AktuelleFehlermeldungen instead of adding to them.
            AktuelleFehlermeldungen = new DliePruefung().Pruefe(element);
        }
    }
}
