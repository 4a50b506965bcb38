/*
 * Maps rows of the fwgr table, keyed by mandant and fedas, to Fwgr objects through the
 * DatenMapper<Fwgr> base. It hands the base its SQL texts, builds objects from data records, and
 * produces parameter arrays for saving and deleting. It also checks keys before use and collects
 * validation messages. All statements here name the table with the dbo schema.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// DatenMapper für Tabelle: <see cref="Fwgr"/>
    /// </summary>
    public class FwgrMapper : DatenMapper<Fwgr>, IFwgrMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list fetches only the mandant column for rows of the given mandant.
            _SqlSelectKurzliste = "SELECT fwgr_mandant FROM dbo.fwgr WHERE fwgr_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.fwgr WHERE fwgr_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM dbo.fwgr WHERE fwgr_mandant = @FwgrMandant   AND fwgr_fedas = @FwgrFedas";
            _SqlDelete = "DELETE FROM dbo.fwgr WHERE fwgr_mandant = @FwgrMandant   AND fwgr_fedas = @FwgrFedas";
            // Only warengrp, editor and edit date can be changed by an update; the two key columns
            // locate the row.
            _SqlUpdate = " UPDATE dbo.fwgr    SET fwgr_warengrp = @FwgrWarengrp,        fwgr_editor = @FwgrEditor,        fwgr_editdat = @FwgrEditdat WHERE fwgr_mandant = @FwgrMandant   AND fwgr_fedas = @FwgrFedas";
            _SqlInsert = "INSERT dbo.fwgr (fwgr_mandant, fwgr_fedas, fwgr_warengrp, fwgr_editor,   fwgr_editdat) VALUES (@FwgrMandant, @FwgrFedas, @FwgrWarengrp, @FwgrEditor,   @FwgrEditdat)";
            _SqlDeleteFuerFilter = "DELETE FROM dbo.fwgr WHERE fwgr_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Fwgr element)
        {
            // Rejects a mandant of zero or less and a fedas that is null, empty or only
            // whitespace, in each case with a message-less ArgumentException.
            if (element.fwgr_mandant <= 0 || string.IsNullOrWhiteSpace(element.fwgr_fedas))
                throw new ArgumentException();
        }

        /// <summary>
        /// Erzeugt aus einem IDateRecord ein Element des Typs <see cref="Fwgr"/>
        /// </summary>
        /// <param name="datensatz"></param>
        /// <returns></returns>
        public override Fwgr ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            Fwgr element = new Fwgr();
            
            element.fwgr_mandant = _ErmittleWert<Byte>(datensatz, "fwgr_mandant");
            element.fwgr_fedas = _ErmittleWert<String>(datensatz, "fwgr_fedas");
            // warengrp is read as a string.
            element.fwgr_warengrp = _ErmittleWert<String>(datensatz, "fwgr_warengrp");
            element.fwgr_editor = _ErmittleWert<Int16>(datensatz, "fwgr_editor");
            element.fwgr_editdat = _ErmittleWert<DateTime>(datensatz, "fwgr_editdat");

            element.Status = ElementStatus.Vorhanden;
            return element;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fwgr element)
        {
            // Five parameters match every placeholder of both _SqlInsert and _SqlUpdate.
            IDataParameter[] parameterListe = new IDataParameter[] {
                Abfragen.ErzeugeParameter("@FwgrMandant", element.fwgr_mandant),
                Abfragen.ErzeugeParameter("@FwgrFedas", element.fwgr_fedas),
                Abfragen.ErzeugeParameter("@FwgrWarengrp", element.fwgr_warengrp),
                Abfragen.ErzeugeParameter("@FwgrEditor", element.fwgr_editor),
                Abfragen.ErzeugeParameter("@FwgrEditdat", element.fwgr_editdat)
            };
            return parameterListe;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fwgr element)
        {
            // Deleting and selecting one row need only the mandant and fedas key parts.
            IDataParameter[] parameterListe = new IDataParameter[] {
                 Abfragen.ErzeugeParameter("@FwgrMandant", element.fwgr_mandant),
                 Abfragen.ErzeugeParameter("@FwgrFedas", element.fwgr_fedas)
             };
            return parameterListe;
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Fwgr element)
        {
            // Each call validates with a new FwgrPruefung and replaces the stored error messages
            // with its result.
            AktuelleFehlermeldungen = new FwgrPruefung().Pruefe(element);
        }
    }
}
