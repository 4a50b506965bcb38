/*
 * Sets the delivery date of one selected order position in two tables, bpar and bpag, using
 * plain-text UPDATE statements defined in _DefiniereZusaetzlicheSqlStatements.
 * AktualisiereLiefertermin checks the server parameters, resets the error object and takes one
 * current time. It then runs the bpar update followed by the bpag update. Failures inside that
 * sequence go into AktuelleFehlermeldungen and are not thrown to the caller. Reading, saving and
 * deleting through the inherited mapper paths throw NotSupportedException.
 */
using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;

using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
	public class AnbLieferterminMapper : DatenMapper<AnbAusgewaehltePosition>, IAnbLieferterminMapper
	{
		/// <summary>
		/// Filled by _DefiniereZusaetzlicheSqlStatements. The bpar statement also writes the
		/// editor, the bpag one does not.
		/// </summary>
		private String _SqlAktualisiereBparLiefertermin;
		private String _SqlAktualisiereBpagLiefertermin;

		public void AktualisiereLiefertermin(ServerParameter serverParameter, AnbAusgewaehltePosition ausgewaehltePosition, DateTime liefertermin)
		{
			// Runs outside the try block, so a failure here reaches the caller instead of becoming
			// an error message.
			this._PruefeServerParameter(serverParameter);

			// A fresh error object per call, so messages from an earlier call do not carry over.
			this.AktuelleFehlermeldungen = new FehlerObjekt();

			try
			{
				// Read once so both tables get the same edit time.
				DateTime aktuelleZeit = global::Implementationen.DatumsBereitsteller.Jetzt();

				// Drops the time of day, so 14:30 on a given day becomes 00:00 of that day.
				liefertermin = liefertermin.Date;
				// If the bpar update throws, the bpag update is skipped. If bpag fails afterwards,
				// the bpar change already executed is not undone here.
				this._AktualisiereBpar(serverParameter, ausgewaehltePosition, liefertermin, aktuelleZeit);
				this._AktualisiereBpag(serverParameter, ausgewaehltePosition, liefertermin, aktuelleZeit);
			}
			catch (Exception e)
			{
				// Callers learn of a failure only by checking AktuelleFehlermeldungen.
				this._ErweitereAktuelleFehlermeldungenUm("Unbekannter Fehler:\r\n" + e.Message);
			}
		}

		private void _AktualisiereBpar(ServerParameter serverParameter, AnbAusgewaehltePosition ausgewaehltePosition, DateTime liefertermin, DateTime aktuelleZeit)
		{
			IDataParameter[] parameterArray = new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
				this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor),
				this.Abfragen.ErzeugeParameter("@Editdat", aktuelleZeit),
				this.Abfragen.ErzeugeParameter("@BestellNr", ausgewaehltePosition.BestellNr),
				this.Abfragen.ErzeugeParameter("@LaufendeNr", ausgewaehltePosition.LaufendeNr),
				this.Abfragen.ErzeugeParameter("@Liefertermin", liefertermin)
			};

			// Rows are matched by client, order number and running number.
			base.Abfragen.FuehreStatementAus(serverParameter, this._SqlAktualisiereBparLiefertermin, parameterArray, CommandType.Text);
		}

		private void _AktualisiereBpag(ServerParameter serverParameter, AnbAusgewaehltePosition ausgewaehltePosition, DateTime liefertermin, DateTime aktuelleZeit)
		{
			IDataParameter[] parameterArray = new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
				this.Abfragen.ErzeugeParameter("@Editdat", aktuelleZeit),
				this.Abfragen.ErzeugeParameter("@BestellNr", ausgewaehltePosition.BestellNr),
				this.Abfragen.ErzeugeParameter("@LaufendeNr", ausgewaehltePosition.LaufendeNr),
				this.Abfragen.ErzeugeParameter("@Liefertermin", liefertermin)
			};

			// No @Editor here because the bpag statement sets no editor column.
			base.Abfragen.FuehreStatementAus(serverParameter, this._SqlAktualisiereBpagLiefertermin, parameterArray, CommandType.Text);
		}

		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			this._SqlAktualisiereBparLiefertermin = @"UPDATE bpar SET bpar_editor = @Editor, bpar_editdat = @Editdat, bpar_liefzeit = @Liefertermin WHERE bpar_mandant = @Mandant AND bpar_lfd_nr = @LaufendeNr AND bpar_bestnr = @BestellNr";
			this._SqlAktualisiereBpagLiefertermin = @"UPDATE bpag SET bpag_editdat = @Editdat, bpag_liefzeit = @Liefertermin WHERE bpag_mandant = @Mandant AND bpag_lfd_nr = @LaufendeNr AND bpag_bestnr = @BestellNr";
		}

		protected override void _PruefeSchluesselFelder(AnbAusgewaehltePosition element)
		{
			// Nicht benötigt
			throw new NotSupportedException();
		}

		public override AnbAusgewaehltePosition ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			// Für diesen Mapper nicht benötigt
			throw new NotSupportedException();
		}

		/// <summary>
		/// Left empty, because this mapper uses only the two update statements.
		/// </summary>
		protected override void _DefiniereGenerierteSqlStatements()
		{
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(AnbAusgewaehltePosition element)
		{
			throw new NotSupportedException();
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(AnbAusgewaehltePosition element)
		{
			throw new NotSupportedException();
		}
	}
}
