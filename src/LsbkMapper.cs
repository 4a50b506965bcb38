/*
 * Maps rows of the lsbk table, keyed by lsbk_mandant, lsbk_djobnr and lsbk_key_lsbk, to Lsbk
 * objects and back through parameterized SQL stored in inherited statement fields. The two
 * overrides set the statement texts. The parameter lists supply values under the @Lsbk names those
 * texts use. Incoming elements are checked by _PruefeSchluesselFelder and LsbkPruefung.
 */
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class LsbkMapper : DatenMapper<Lsbk>, ILsbkMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Reads only lsbk_mandant. Like _SqlSelectAlle and _SqlDeleteFuerFilter, it takes
            // @Mandant, which neither parameter list below provides.
            _SqlSelectKurzliste = "SELECT lsbk_mandant FROM dbo.lsbk WHERE lsbk_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
			  "SELECT * FROM dbo.lsbk WHERE lsbk_mandant = @Mandant";
            _SqlSelectEinen =
			  "SELECT * " +
              "  FROM lsbk " +
			  " WHERE lsbk_mandant     = @LsbkMandant " +
			  "   AND lsbk_djobnr      = @LsbkDjobnr " +
                  "   AND lsbk_key_lsbk = @LsbkKeyLsbk";
            _SqlDelete =
			  "DELETE " +
			  "  FROM lsbk " +
			  " WHERE lsbk_mandant     = @LsbkMandant " +
			  "   AND lsbk_djobnr      = @LsbkDjobnr " +
                  "   AND lsbk_key_lsbk = @LsbkKeyLsbk";
            // An update writes the user, status, editor and edit timestamp, and the three key
            // columns select the row. A changed lsbk_key_lsbk therefore hits another row or none.
            _SqlUpdate =
			  " UPDATE lsbk " +
              "   SET lsbk_ls_benutzer = @LsbkLsBenutzer " +
			  "     , lsbk_status      = @LsbkStatus " +
			  "     , lsbk_editor      = @LsbkEditor " +
			  "     , lsbk_editdat     = @LsbkEditdat " +
			  " WHERE lsbk_mandant     = @LsbkMandant " +
			  "   AND lsbk_djobnr      = @LsbkDjobnr " +
                   "   AND lsbk_key_lsbk = @LsbkKeyLsbk";
            // The insert writes lsbk_key_lsbk from the element, so the element must carry its key
            // value before it is saved.
            _SqlInsert =
			  "INSERT lsbk " +
			  "     ( lsbk_mandant " +
              "     , lsbk_djobnr " +
              "     , lsbk_key_lsbk " +
              "     , lsbk_ls_benutzer " +
			  "     , lsbk_status " +
			  "     , lsbk_editor " +
			  "     , lsbk_editdat " +
			  "     ) " +
			  "VALUES " +
			  "     ( @LsbkMandant " +
			  "     , @LsbkDjobnr " +
              "     , @LsbkKeyLsbk " +
              "     , @LsbkLsBenutzer " +
			  "     , @LsbkStatus " +
			  "     , @LsbkEditor " +
			  "     , @LsbkEditdat " +
			  "     )";
            // Removes every lsbk row of the mandant, whatever its djobnr or key.
            _SqlDeleteFuerFilter =
			  "DELETE " +
			  "  FROM lsbk " +
			  " WHERE lsbk_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Lsbk element)
        {
            // Only the mandant is checked, and read as a byte it fails only at 0. lsbk_djobnr and
            // lsbk_key_lsbk are not checked, so an element with key 0 passes and reaches the
            // statements.
            if (element.lsbk_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        public override Lsbk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var lsbk = new Lsbk();
			lsbk.lsbk_mandant = _ErmittleWert<byte>(datensatz, "lsbk_mandant");
			lsbk.lsbk_djobnr = _ErmittleWert<int>(datensatz, "lsbk_djobnr");
			lsbk.lsbk_key_lsbk = _ErmittleWert<int>(datensatz, "lsbk_key_lsbk");
            lsbk.lsbk_ls_benutzer = _ErmittleWert<string>(datensatz, "lsbk_ls_benutzer");
			lsbk.lsbk_status = _ErmittleWert<byte>(datensatz, "lsbk_status");
            lsbk.lsbk_editor = _ErmittleWert<short>(datensatz, "lsbk_editor");
			lsbk.lsbk_editdat = _ErmittleWert<DateTime>(datensatz, "lsbk_editdat");
			// Every object built from a row starts as ElementStatus.Original.
			lsbk.Status = ElementStatus.Original;
            return lsbk;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Lsbk element)
        {
            // These seven values serve both insert and update; the update uses all of them, with
            // the key three in its WHERE clause. Each name must match its @Lsbk placeholder
            // exactly.
            return new IDataParameter[]
			         {
                         Abfragen.ErzeugeParameter("@LsbkMandant", element.lsbk_mandant),
                         Abfragen.ErzeugeParameter("@LsbkDjobnr", element.lsbk_djobnr),
                         Abfragen.ErzeugeParameter("@LsbkKeyLsbk", element.lsbk_key_lsbk),
                         Abfragen.ErzeugeParameter("@LsbkLsBenutzer", element.lsbk_ls_benutzer),
                         Abfragen.ErzeugeParameter("@LsbkStatus", element.lsbk_status),
                         Abfragen.ErzeugeParameter("@LsbkEditor", element.lsbk_editor),
                         Abfragen.ErzeugeParameter("@LsbkEditdat", element.lsbk_editdat)
					 };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Lsbk element)
        {
            // Holds only the three key values, matching the WHERE clauses of _SqlDelete and
            // _SqlSelectEinen.
            return new IDataParameter[]
			         {
                         Abfragen.ErzeugeParameter("@LsbkMandant", element.lsbk_mandant),
                         Abfragen.ErzeugeParameter("@LsbkDjobnr", element.lsbk_djobnr),
                         Abfragen.ErzeugeParameter("@LsbkKeyLsbk", element.lsbk_key_lsbk)
					 };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Lsbk element)
        {
            // Each call replaces AktuelleFehlermeldungen with a new LsbkPruefung result, so
            // messages for an earlier element are not kept.
            AktuelleFehlermeldungen = new LsbkPruefung().Pruefe(element);
        }
    }
}
