/*
 * Maps rows of the fges table to Fges objects by giving the DatenMapper<Fges> base its SQL texts,
 * a conversion from IDataRecord, save and delete parameter arrays, a key check and validation. A
 * row is keyed by mandant plus the string column fedas. Single-row statements bind both key parts,
 * whereas list, short-list and bulk-delete statements bind only @Mandant. Every placeholder name
 * must appear unchanged in the parameter arrays built further down.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// DatenMapper für Tabelle: <see cref="Fges"/>
    /// </summary>
    public class FgesMapper : DatenMapper<Fges>, IFgesMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Reads just the mandant column for each row of the given mandant.
            _SqlSelectKurzliste = "SELECT fges_mandant FROM dbo.fges WHERE fges_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.fges WHERE fges_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM fges WHERE fges_mandant = @FgesMandant   AND fges_fedas = @FgesFedas";
            _SqlDelete = "DELETE FROM fges WHERE fges_mandant = @FgesMandant   AND fges_fedas = @FgesFedas";
            // The update rewrites the description, geschlecht, editor and edit date; mandant and
            // fedas are only used to find the row.
            _SqlUpdate = " UPDATE fges    SET fges_bez = @FgesBez,        fges_geschlecht = @FgesGeschlecht,        fges_editor = @FgesEditor,        fges_editdat = @FgesEditdat WHERE fges_mandant = @FgesMandant   AND fges_fedas = @FgesFedas";
            _SqlInsert = "INSERT fges (fges_mandant, fges_fedas, fges_bez, fges_geschlecht,   fges_editor, fges_editdat) VALUES (@FgesMandant, @FgesFedas, @FgesBez, @FgesGeschlecht,   @FgesEditor, @FgesEditdat)";
            _SqlDeleteFuerFilter = "DELETE FROM fges WHERE fges_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Fges element)
        {
            // A valid key needs a mandant above zero and a fedas with at least one non-whitespace
            // character, so a null, empty or blank fedas raises an ArgumentException.
            if (element.fges_mandant <= 0 || string.IsNullOrWhiteSpace(element.fges_fedas))
                throw new ArgumentException();
        }

        /// <summary>
        /// Erzeugt aus einem IDateRecord ein Element des Typs <see cref="Fges"/>
        /// </summary>
        /// <param name="datensatz"></param>
        /// <returns></returns>
        public override Fges ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            Fges element = new Fges();
            
            element.fges_mandant = _ErmittleWert<Byte>(datensatz, "fges_mandant");
            // fedas is read as a string because it forms part of the key next to the numeric
            // mandant.
            element.fges_fedas = _ErmittleWert<String>(datensatz, "fges_fedas");
            element.fges_bez = _ErmittleWert<String>(datensatz, "fges_bez");
            // geschlecht is read as Int32, so the record must hold an integer value for it.
            element.fges_geschlecht = _ErmittleWert<Int32>(datensatz, "fges_geschlecht");
            element.fges_editor = _ErmittleWert<Int16>(datensatz, "fges_editor");
            element.fges_editdat = _ErmittleWert<DateTime>(datensatz, "fges_editdat");

            element.Status = ElementStatus.Vorhanden;
            return element;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fges element)
        {
            // Six parameters cover every placeholder of _SqlInsert and _SqlUpdate, letting one
            // array serve either statement.
            IDataParameter[] parameterListe = new IDataParameter[] {
                Abfragen.ErzeugeParameter("@FgesMandant", element.fges_mandant),
                Abfragen.ErzeugeParameter("@FgesFedas", element.fges_fedas),
                Abfragen.ErzeugeParameter("@FgesBez", element.fges_bez),
                Abfragen.ErzeugeParameter("@FgesGeschlecht", element.fges_geschlecht),
                Abfragen.ErzeugeParameter("@FgesEditor", element.fges_editor),
                Abfragen.ErzeugeParameter("@FgesEditdat", element.fges_editdat)
            };
            return parameterListe;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fges element)
        {
            // Only the two key parts are bound, which is all that _SqlDelete and _SqlSelectEinen
            // reference.
            IDataParameter[] parameterListe = new IDataParameter[] {
                 Abfragen.ErzeugeParameter("@FgesMandant", element.fges_mandant),
                 Abfragen.ErzeugeParameter("@FgesFedas", element.fges_fedas)
             };
            return parameterListe;
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Fges element)
        {
            // Validation results come from a new FgesPruefung on each call and overwrite
            // AktuelleFehlermeldungen.
            AktuelleFehlermeldungen = new FgesPruefung().Pruefe(element);
        }
    }
}
