/*
 * Maps the epap table to Epap objects and supplies the SQL and parameters the DatenMapper base
 * class uses to list, load, insert, update and delete them. A row is identified by mandant,
 * key_fili and nummer, and the single-row, delete and update statements all filter on these three
 * via @EpapMandant, @EpapKeyFili and @EpapNummer. The save parameter list supplies all nine
 * columns for both insert and update. Before saving, validation messages are taken from
 * EpapPruefung.
 */
using System;
using System.Data;

using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using ElvoNex;

namespace ElvoNex.Datenzugriff
{
    public class EpapMapper : DatenMapper<Epap>, IEpapMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list reads only the client column for the given client.
            _SqlSelectKurzliste = "SELECT epap_mandant FROM dbo.epap WHERE epap_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // _SqlSelectAlle and _SqlDeleteFuerFilter take @Mandant, while the key-based
            // statements use the @Epap-prefixed names that the parameter lists below supply.
            _SqlSelectAlle = "SELECT * FROM dbo.epap WHERE epap_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM epap WHERE epap_mandant = @EpapMandant " +
                $"  AND epap_key_fili = @EpapKeyFili " +
                $"  AND epap_nummer = @EpapNummer";
            _SqlDelete = "DELETE FROM epap WHERE epap_mandant = @EpapMandant " +
                $"  AND epap_key_fili = @EpapKeyFili " +
                $"  AND epap_nummer = @EpapNummer";

            _SqlUpdate = " UPDATE epap " +
                $"   SET epap_id = @EpapId, " +
                $"       epap_adresse = @EpapAdresse, " +
                $"       epap_benutzer = @EpapBenutzer, " +
                $"       epap_passwort = @EpapPasswort, " +
                $"       epap_editor = @EpapEditor, " +
                $"       epap_editdat = @EpapEditdat " +
                $" WHERE epap_mandant = @EpapMandant " +
                $"   AND epap_key_fili = @EpapKeyFili " +
                $"   AND epap_nummer = @EpapNummer";

            // Column order matches the parameter names produced by
            // _ErstelleParameterListeFuerSpeicherung; any new column needs an entry in both
            // places.
            _SqlInsert = "INSERT epap (epap_mandant, epap_key_fili, epap_nummer, epap_id,  " +
                $"  epap_adresse, epap_benutzer, epap_passwort, epap_editor,  " +
                $"  epap_editdat) VALUES (@EpapMandant, @EpapKeyFili, @EpapNummer, @EpapId,  " +
                $"  @EpapAdresse, @EpapBenutzer, @EpapPasswort, @EpapEditor,  " +
                $"  @EpapEditdat)";

            // Deletes every epap row of one client, not a single record.
            _SqlDeleteFuerFilter = "DELETE FROM epap WHERE epap_mandant = @Mandant";
        }

        /// <summary>
        /// Client and number must be positive; key_fili is not checked, so branch 0 passes.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Epap element)
        {
            if (element.epap_mandant <= 0 || element.epap_nummer <= 0)
            {
                throw new ArgumentException();
            }
        }

        public override Epap ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var epap = new Epap();
            epap.epap_mandant = _ErmittleWert<byte>(datensatz, "epap_mandant");
            epap.epap_key_fili = _ErmittleWert<int>(datensatz, "epap_key_fili");
            // epap_nummer is read as a byte, which limits it to 0–255; the key check above
            // additionally rejects 0.
            epap.epap_nummer = _ErmittleWert<byte>(datensatz, "epap_nummer");
            epap.epap_id = _ErmittleWert<string>(datensatz, "epap_id");
            epap.epap_adresse = _ErmittleWert<string>(datensatz, "epap_adresse");
            epap.epap_benutzer = _ErmittleWert<string>(datensatz, "epap_benutzer");
            epap.epap_passwort = _ErmittleWert<string>(datensatz, "epap_passwort");
            epap.epap_editor = _ErmittleWert<short>(datensatz, "epap_editor");
            epap.epap_editdat = _ErmittleWert<DateTime>(datensatz, "epap_editdat");

            epap.Status = ElementStatus.Geladen;

            return epap;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Epap element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@EpapMandant", element.epap_mandant),
                Abfragen.ErzeugeParameter("@EpapKeyFili", element.epap_key_fili),
                Abfragen.ErzeugeParameter("@EpapNummer", element.epap_nummer),
                Abfragen.ErzeugeParameter("@EpapId", element.epap_id),
                Abfragen.ErzeugeParameter("@EpapAdresse", element.epap_adresse),
                Abfragen.ErzeugeParameter("@EpapBenutzer", element.epap_benutzer),
                Abfragen.ErzeugeParameter("@EpapPasswort", element.epap_passwort),
                Abfragen.ErzeugeParameter("@EpapEditor", element.epap_editor),
                Abfragen.ErzeugeParameter("@EpapEditdat", element.epap_editdat)
            };
        }
        /// <summary>
        /// Supplies only the three key values that _SqlDelete filters on.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Epap element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@EpapMandant", element.epap_mandant),
                Abfragen.ErzeugeParameter("@EpapKeyFili", element.epap_key_fili),
                Abfragen.ErzeugeParameter("@EpapNummer", element.epap_nummer)
            };
        }

        /// <summary>
        /// Stores the result of EpapPruefung.Pruefe in AktuelleFehlermeldungen for the base class
        /// to evaluate.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Epap element)
        {
            AktuelleFehlermeldungen = new EpapPruefung().Pruefe(element);
        }
    }
}
