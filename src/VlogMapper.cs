/*
 * Maps rows of the vlog table to Vlog objects and back, and writes vlog rows for Dispo entries
 * (BpagParameter) and for Wareneingang positions. The generic DatenMapper base receives the SQL
 * texts and parameter arrays defined here for selecting, inserting, updating and deleting. Each
 * Protokolliere method takes its statement from the injected statement factory and builds a
 * matching parameter list with position-numbered names. It runs that statement once and turns an
 * affected-row count of zero into an error object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ElvoNex.Datenzugriff.Artikelverwaltung.Mapper;
using ElvoNex.Backend.Basis;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
	public class VlogMapper : DatenMapper<Vlog>, IVlogMapper
	{
		private readonly IVerteilungsaenderungProtokolliererStatementFabrik _StatementFabrik;

		/// <summary>
		/// The short list query returns only the client column, for rows of the given client.
		/// </summary>
		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			_SqlSelectKurzliste = @"SELECT vlog_mandant FROM dbo.vlog WHERE vlog_mandant = @Mandant";
		}

		/// <summary>
		/// Left empty, so no key-field check is done for Vlog.
		/// </summary>
		protected override void _PruefeSchluesselFelder(Vlog element) { }

		/// <summary>
		/// The default constructor takes the database access from DatenzugriffFabrik and creates
		/// its own statement factory.
		/// </summary>
		public VlogMapper() : this(DatenzugriffFabrik.Erzeuge<IDbZugriff>(), new VerteilungsaenderungProtokolliererStatementFabrik()) { }

		protected VlogMapper(IDbZugriff dbZugriff) : this(dbZugriff, new VerteilungsaenderungProtokolliererStatementFabrik()) { }

		public VlogMapper(IDbZugriff dbZugriff, IVerteilungsaenderungProtokolliererStatementFabrik statementFabrik) : base(dbZugriff)
		{
			_StatementFabrik = statementFabrik;
		}

		/// <summary>
		/// Both the SQL text and the parameter list are derived from parameterListe, so the
		/// statement's placeholders must match the numbered names built below. Any non-zero count
		/// from the executor counts as success and yields an empty FehlerObjekt. Zero yields an
		/// error that carries the statement text.
		/// </summary>
		public FehlerObjekt ProtokolliereFuerDispo(ServerParameter serverParameter, IList<BpagParameter> parameterListe, int verteilung)
		{
			var sqlStatement = _StatementFabrik.ErstelleStatementFuerDispo(parameterListe);
			var datenParameterListe = _ErstelleDatenParameterListeFuerDispo(serverParameter, parameterListe, verteilung);
			var anzahlAbgearbeiteterAbfragen = _FuehreAbfrageDurch(serverParameter, sqlStatement, datenParameterListe);

			if (anzahlAbgearbeiteterAbfragen != 0) return new FehlerObjekt();

			return new FehlerObjekt("Kein Protokollierung für Dispos ausgefuehrt. Statement" + sqlStatement);
		}

		private IEnumerable<IDataParameter> _ErstelleDatenParameterListeFuerDispo(ServerParameter serverParameter, IEnumerable<BpagParameter> parameterListe, int verteilung)
		{
			var parameterListeFuerDispos = new List<IDataParameter>
			{
				Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
				Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
				Abfragen.ErzeugeParameter("@KeyVert", verteilung)
			};

			var zeile = 0;
			foreach (var parameter in parameterListe)
			{
				parameterListeFuerDispos.Add(Abfragen.ErzeugeParameter($@"@KeyFili{zeile}", parameter.KeyFili));
				parameterListeFuerDispos.Add(Abfragen.ErzeugeParameter($@"@LfdNr{zeile}", parameter.LfdNr));
				parameterListeFuerDispos.Add(Abfragen.ErzeugeParameter($@"@KeyAaus{zeile}", parameter.KeyAaus));
				parameterListeFuerDispos.Add(Abfragen.ErzeugeParameter($@"@KeyAgru{zeile}", parameter.KeyAgru));
				parameterListeFuerDispos.Add(Abfragen.ErzeugeParameter($@"@BestNr{zeile}", parameter.BestNr));
				zeile++;
			}

			return parameterListeFuerDispos;
		}

		/// <summary>
		/// Works like ProtokolliereFuerDispo, but with one numbered parameter per entry of
		/// keyWareneingangsposition; zero affected rows yields an error containing the statement.
		/// </summary>
		public FehlerObjekt ProtokolliereFuerWareneingang(ServerParameter serverParameter, IList<int> keyWareneingangsposition, int verteilung)
		{
			var sqlStatement = _StatementFabrik.ErstelleStatementFuerWareneingang(keyWareneingangsposition);
			var datenParameterListe = _ErstelleDatenParameterListeFuerWareneingang(serverParameter, keyWareneingangsposition, verteilung);
			var anzahlAbgearbeiteterAbfragen = _FuehreAbfrageDurch(serverParameter, sqlStatement, datenParameterListe);

			if (anzahlAbgearbeiteterAbfragen != 0) return new FehlerObjekt();

			return new FehlerObjekt("Kein Protokollierung für Wareneingan ausgefuehrt. Statement" + sqlStatement);
		}

		private IEnumerable<IDataParameter> _ErstelleDatenParameterListeFuerWareneingang(ServerParameter serverParameter, IEnumerable<int> keyWareneingangsposition, int verteilung)
		{
			var parameterListeFuerWareneingang = new List<IDataParameter>
			{
				Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
				Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
				Abfragen.ErzeugeParameter("@KeyVert", verteilung)
			};

			var zeile = 0;
			foreach (var parameter in keyWareneingangsposition)
			{
				parameterListeFuerWareneingang.Add(Abfragen.ErzeugeParameter($@"@KeyWpag{zeile}", parameter));
				zeile++;
			}

			return parameterListeFuerWareneingang;
		}

		/// <summary>
		/// Turns the parameters into an array and returns the count the executor reports for the
		/// statement.
		/// </summary>
		private int _FuehreAbfrageDurch(ServerParameter serverParameter, string statement, IEnumerable<IDataParameter> datenParameterListe)
		{
			return Abfragen.FuehreStatementAus(serverParameter, statement, datenParameterListe.ToArray());
		}

		/// <summary>
		/// Select-one, update and delete each address a single row by vlog_id, while the filter
		/// delete removes every row of the client.
		/// </summary>
		protected override void _DefiniereGenerierteSqlStatements()
		{
			_SqlSelectAlle =
				@"SELECT * FROM dbo.vlog WHERE vlog_mandant = @Mandant";

			_SqlSelectEinen =
				@"SELECT * FROM vlog WHERE vlog_id = @VlogId";

			_SqlDelete =
				@"DELETE FROM vlog WHERE vlog_id = @VlogId";

			// Update and insert use the same fifteen parameter names, and
			// _ErstelleParameterListeFuerSpeicherung supplies them for both.
			_SqlUpdate =
				" UPDATE vlog" +
				"    SET vlog_mandant = @VlogMandant," +
				"        vlog_pos_ref = @VlogPosRef," +
				"        vlog_key_fili = @VlogKeyFili," +
				"        vlog_bpag_bestnr = @VlogBpagBestnr," +
				"        vlog_bpag_lfd_nr = @VlogBpagLfdNr," +
				"        vlog_bpag_key_aaus = @VlogBpagKeyAaus," +
				"        vlog_bpag_key_agru = @VlogBpagKeyAgru," +
				"        vlog_key_wpag = @VlogKeyWpag," +
				"        vlog_bpag_key_vert_alt = @VlogBpagKeyVertAlt," +
				"        vlog_bpag_key_vert_neu = @VlogBpagKeyVertNeu," +
				"        vlog_wpag_key_vert_alt = @VlogWpagKeyVertAlt," +
				"        vlog_wpag_key_vert_neu = @VlogWpagKeyVertNeu," +
				"        vlog_editor = @VlogEditor," +
				"        vlog_editdat = @VlogEditdat" +
				" WHERE vlog_id = @VlogId";

			_SqlInsert =
				"INSERT vlog (vlog_id, vlog_mandant, vlog_pos_ref, vlog_key_fili," +
				"   vlog_bpag_bestnr, vlog_bpag_lfd_nr, vlog_bpag_key_aaus, vlog_bpag_key_agru," +
				"   vlog_key_wpag, vlog_bpag_key_vert_alt, vlog_bpag_key_vert_neu, vlog_wpag_key_vert_alt," +
				"   vlog_wpag_key_vert_neu, vlog_editor, vlog_editdat)" +
				" VALUES (@VlogId, @VlogMandant, @VlogPosRef, @VlogKeyFili," +
				"   @VlogBpagBestnr, @VlogBpagLfdNr, @VlogBpagKeyAaus, @VlogBpagKeyAgru," +
				"   @VlogKeyWpag, @VlogBpagKeyVertAlt, @VlogBpagKeyVertNeu, @VlogWpagKeyVertAlt," +
				"   @VlogWpagKeyVertNeu, @VlogEditor, @VlogEditdat)";

			_SqlDeleteFuerFilter = @"DELETE FROM vlog WHERE vlog_mandant = @Mandant";
		}

		/// <summary>
		/// Reads each column under the name produced by nameof, so every Vlog property name must
		/// equal its column name. Columns read into nullable types may be NULL; the others are read
		/// as plain values.
		/// </summary>
		public override Vlog ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			var vlog = new Vlog();
			vlog.vlog_id = _ErmittleWert<int>(datensatz, nameof(Vlog.vlog_id));
			vlog.vlog_mandant = _ErmittleWert<byte>(datensatz, nameof(Vlog.vlog_mandant));
			vlog.vlog_pos_ref = _ErmittleWert<byte>(datensatz, nameof(Vlog.vlog_pos_ref));
			vlog.vlog_key_fili = _ErmittleWert<int>(datensatz, nameof(Vlog.vlog_key_fili));
			vlog.vlog_bpag_bestnr = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_bpag_bestnr));
			vlog.vlog_bpag_lfd_nr = _ErmittleWert<short?>(datensatz, nameof(Vlog.vlog_bpag_lfd_nr));
			vlog.vlog_bpag_key_aaus = _ErmittleWert<byte?>(datensatz, nameof(Vlog.vlog_bpag_key_aaus));
			vlog.vlog_bpag_key_agru = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_bpag_key_agru));
			vlog.vlog_key_wpag = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_key_wpag));
			vlog.vlog_bpag_key_vert_alt = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_bpag_key_vert_alt));
			vlog.vlog_bpag_key_vert_neu = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_bpag_key_vert_neu));
			vlog.vlog_wpag_key_vert_alt = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_wpag_key_vert_alt));
			vlog.vlog_wpag_key_vert_neu = _ErmittleWert<int?>(datensatz, nameof(Vlog.vlog_wpag_key_vert_neu));
			vlog.vlog_editor = _ErmittleWert<int>(datensatz, nameof(Vlog.vlog_editor));
			vlog.vlog_editdat = _ErmittleWert<DateTime>(datensatz, nameof(Vlog.vlog_editdat));

			// Marks the freshly read object as unchanged, so it starts with no pending changes.
			vlog.Status = ElementStatus.Unveraendert;
			return vlog;
		}

		/// <summary>
		/// One array serves both insert and update, so it must carry every name used in either
		/// statement.
		/// </summary>
		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Vlog element)
		{
			return new IDataParameter[]
			{
			Abfragen.ErzeugeParameter(@"@VlogId", element.vlog_id),
			Abfragen.ErzeugeParameter(@"@VlogMandant", element.vlog_mandant),
			Abfragen.ErzeugeParameter(@"@VlogPosRef", element.vlog_pos_ref),
			Abfragen.ErzeugeParameter(@"@VlogKeyFili", element.vlog_key_fili),
			Abfragen.ErzeugeParameter(@"@VlogBpagBestnr", element.vlog_bpag_bestnr),
			Abfragen.ErzeugeParameter(@"@VlogBpagLfdNr", element.vlog_bpag_lfd_nr),
			Abfragen.ErzeugeParameter(@"@VlogBpagKeyAaus", element.vlog_bpag_key_aaus),
			Abfragen.ErzeugeParameter(@"@VlogBpagKeyAgru", element.vlog_bpag_key_agru),
			Abfragen.ErzeugeParameter(@"@VlogKeyWpag", element.vlog_key_wpag),
			Abfragen.ErzeugeParameter(@"@VlogBpagKeyVertAlt", element.vlog_bpag_key_vert_alt),
			Abfragen.ErzeugeParameter(@"@VlogBpagKeyVertNeu", element.vlog_bpag_key_vert_neu),
			Abfragen.ErzeugeParameter(@"@VlogWpagKeyVertAlt", element.vlog_wpag_key_vert_alt),
			Abfragen.ErzeugeParameter(@"@VlogWpagKeyVertNeu", element.vlog_wpag_key_vert_neu),
			Abfragen.ErzeugeParameter(@"@VlogEditor", element.vlog_editor),
			Abfragen.ErzeugeParameter(@"@VlogEditdat", element.vlog_editdat)
			};
		}

		/// <summary>
		/// Deletion needs only the id that _SqlDelete filters on.
		/// </summary>
		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Vlog element)
		{
			return new IDataParameter[]
			{
			Abfragen.ErzeugeParameter(@"@VlogId", element.vlog_id)
			};
		}

		/// <summary>
		/// The error messages from VlogPruefung for this element replace the current ones.
		/// </summary>
		protected override void _SetzeAktuelleFehlermeldungenFuer(Vlog element)
		{
			AktuelleFehlermeldungen = new VlogPruefung().Pruefe(element);
		}
	}
}
