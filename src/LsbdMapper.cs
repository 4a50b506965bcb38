/*
 * Maps rows of the lsbd table, keyed by lsbd_mandant, lsbd_djobnr and lsbd_ls_artikel, to Lsbd
 * objects and back through parameterized SQL stored in inherited statement fields. The two
 * overrides set the statement texts. The parameter lists supply values under the @Lsbd names those
 * texts use. Incoming elements are checked by _PruefeSchluesselFelder and LsbdPruefung.
 */
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class LsbdMapper : DatenMapper<Lsbd>, ILsbdMapper
    {
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Reads only lsbd_mandant. Like _SqlSelectAlle and _SqlDeleteFuerFilter, it takes
            // @Mandant, which neither parameter list below provides.
            _SqlSelectKurzliste = "SELECT lsbd_mandant FROM dbo.lsbd WHERE lsbd_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
			  "SELECT * FROM dbo.lsbd WHERE lsbd_mandant = @Mandant";
            _SqlSelectEinen =
			  "SELECT * " +
              "  FROM lsbd " +
			  " WHERE lsbd_mandant     = @LsbdMandant " +
			  "   AND lsbd_djobnr      = @LsbdDjobnr " +
			  "   AND lsbd_ls_artikel  = @LsbdLsArtikel";
            _SqlDelete =
			  "DELETE " +
			  "  FROM lsbd " +
			  " WHERE lsbd_mandant     = @LsbdMandant " +
			  "   AND lsbd_djobnr      = @LsbdDjobnr " +
			  "   AND lsbd_ls_artikel  = @LsbdLsArtikel";
            // An update changes only the editor and edit timestamp, and the three key columns
            // select the row. After a changed key value, the statement hits another row or none.
            _SqlUpdate =
			  " UPDATE lsbd " +
              "   SET lsbd_editor      = @LsbdEditor " +
			  "     , lsbd_editdat     = @LsbdEditdat " +
			  " WHERE lsbd_mandant     = @LsbdMandant " +
			  "   AND lsbd_djobnr      = @LsbdDjobnr " +
			  "   AND lsbd_ls_artikel  = @LsbdLsArtikel";
            _SqlInsert =
			  "INSERT lsbd " +
			  "     ( lsbd_mandant " +
              "     , lsbd_djobnr " +
              "     , lsbd_ls_artikel " +
              "     , lsbd_editor " +
			  "   , lsbd_editdat " +
			  "     ) " +
			  "VALUES " +
			  "     ( @LsbdMandant " +
			  "     , @LsbdDjobnr " +
              "     , @LsbdLsArtikel " +
              "     , @LsbdEditor " +
			  "   , @LsbdEditdat " +
			  "     )";
            // Removes every lsbd row of the mandant, whatever its djobnr or article.
            _SqlDeleteFuerFilter =
			  "DELETE " +
			  "  FROM lsbd " +
			  " WHERE lsbd_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Lsbd element)
        {
            // With lsbd_mandant read as a byte, <= 0 rejects only 0. lsbd_djobnr is not checked,
            // so 0 passes, and a null, empty or whitespace article is rejected with a message-less
            // exception.
            if (element.lsbd_mandant <= 0 ||
                string.IsNullOrWhiteSpace(element.lsbd_ls_artikel))
            {
                throw new ArgumentException();
            }
        }

        public override Lsbd ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            var lsbd = new Lsbd();
			lsbd.lsbd_mandant = _ErmittleWert<byte>(datensatz, "lsbd_mandant");
			lsbd.lsbd_djobnr = _ErmittleWert<int>(datensatz, "lsbd_djobnr");
			lsbd.lsbd_ls_artikel = _ErmittleWert<string>(datensatz, "lsbd_ls_artikel");
            lsbd.lsbd_editor = _ErmittleWert<short>(datensatz, "lsbd_editor");
			lsbd.lsbd_editdat = _ErmittleWert<DateTime>(datensatz, "lsbd_editdat");
			// Every object built from a row starts as ElementStatus.Original.
			lsbd.Status = ElementStatus.Original;
            return lsbd;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Lsbd element)
        {
            // These five values serve both insert and update; the update uses all of them, with
            // the key three in its WHERE clause. Each name must match its @Lsbd placeholder
            // exactly.
            return new IDataParameter[]
			         {
                         Abfragen.ErzeugeParameter("@LsbdMandant", element.lsbd_mandant),
                         Abfragen.ErzeugeParameter("@LsbdDjobnr", element.lsbd_djobnr),
                         Abfragen.ErzeugeParameter("@LsbdLsArtikel", element.lsbd_ls_artikel),
                         Abfragen.ErzeugeParameter("@LsbdEditor", element.lsbd_editor),
                         Abfragen.ErzeugeParameter("@LsbdEditdat", element.lsbd_editdat)
					 };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Lsbd element)
        {
            // Holds only the three key values, matching the WHERE clauses of _SqlDelete and
            // _SqlSelectEinen.
            return new IDataParameter[]
			         {
                         Abfragen.ErzeugeParameter("@LsbdMandant", element.lsbd_mandant),
                         Abfragen.ErzeugeParameter("@LsbdDjobnr", element.lsbd_djobnr),
                         Abfragen.ErzeugeParameter("@LsbdLsArtikel", element.lsbd_ls_artikel)
					 };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Lsbd element)
        {
            // Each call replaces AktuelleFehlermeldungen with a new LsbdPruefung result, so
            // messages for an earlier element are not kept.
            AktuelleFehlermeldungen = new LsbdPruefung().Pruefe(element);
        }
    }
}
