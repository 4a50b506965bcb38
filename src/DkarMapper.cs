/*
 * Maps dkar rows, which hold an image per job, client, article key and variant key, to Dkar
 * objects for the DatenMapper base class. The four-column key appears in the select-one, update
 * and delete statements. The save and delete parameter lists supply matching names. Validation is
 * delegated to DkarPruefung.
 */
using ElvoNex.Backend.Datenzugriff;
using ElvoNex.Tools.Datenbasis;
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
	public class DkarMapper : DatenMapper<Dkar >, IDkarMapper
	{
		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			// The short list returns only the client column.
			_SqlSelectKurzliste = "SELECT dkar_mandant " +
								  "FROM dbo.dkar "+
		     			  		  "WHERE dkar_mandant = @Mandant";
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
			_SqlSelectAlle = @"SELECT * 
                               FROM dbo.dkar
                               WHERE dkar_mandant = @Mandant";

			_SqlSelectEinen = @"SELECT * 
FROM dkar 
WHERE dkar_jobnr = @DkarJobnr
AND dkar_key_aaus = @DkarKeyAaus
AND dkar_mandant = @DkarMandant
AND dkar_key_agru = @DkarKeyAgru";

			_SqlDelete = @"DELETE FROM dkar 
WHERE dkar_jobnr = @DkarJobnr
AND dkar_key_aaus = @DkarKeyAaus
AND dkar_mandant = @DkarMandant
AND dkar_key_agru = @DkarKeyAgru";


		// An update changes only the image and the editor fields, and the four key columns stay as
		// they are.
		_SqlUpdate = @" UPDATE dkar 
SET dkar_bild = @DkarBild,
    dkar_editor = @DkarEditor,
    dkar_editdat = @DkarEditdat
WHERE dkar_jobnr = @DkarJobnr
AND dkar_key_aaus = @DkarKeyAaus
AND dkar_mandant = @DkarMandant
AND dkar_key_agru = @DkarKeyAgru";

			_SqlInsert = @"INSERT dkar 
(dkar_jobnr, dkar_key_aaus, dkar_mandant, dkar_key_agru, 
dkar_bild, dkar_editor, dkar_editdat) 
VALUES (@DkarJobnr, @DkarKeyAaus, @DkarMandant, @DkarKeyAgru, 
@DkarBild, @DkarEditor, @DkarEditdat)";

			// Removes every dkar row of the client.
			_SqlDeleteFuerFilter = "DELETE FROM dkar WHERE dkar_mandant = @Mandant";
		}

		/// <summary>
		/// Only the variant key and the client are checked, and each must be greater than 0, e.g.
		/// dkar_key_aaus 0 throws ArgumentException. Job number and article key are not checked
		/// here.
		/// </summary>
		protected override void _PruefeSchluesselFelder(Dkar element)
		{
			if (element.dkar_key_aaus <= 0 || element.dkar_mandant  <= 0)
			{
				throw new ArgumentException();
			}
		}

		public override Dkar ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			Dkar dkar = new Dkar();

			// The read types (int, byte, byte[], short, DateTime) must fit the column types.
			dkar.dkar_jobnr = _ErmittleWert<int>(datensatz, "dkar_jobnr");
			dkar.dkar_key_aaus = _ErmittleWert<byte>(datensatz, "dkar_key_aaus");
			dkar.dkar_mandant = _ErmittleWert<byte>(datensatz, "dkar_mandant");
			dkar.dkar_key_agru = _ErmittleWert<int>(datensatz, "dkar_key_agru");
			dkar.dkar_bild = _ErmittleWert<byte[]>(datensatz, "dkar_bild");
			dkar.dkar_editor = _ErmittleWert<short>(datensatz, "dkar_editor");
			dkar.dkar_editdat = _ErmittleWert<DateTime>(datensatz, "dkar_editdat");
			// Marks the object as loaded from the database.
			dkar.Status = ElementStatus.Geladen;

			return dkar;
		}

		/// <summary>
		/// One list serves both insert and update, since both statements use all seven names.
		/// </summary>
		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Dkar element)
		{
			return new IDataParameter[]
			{
				Abfragen.ErzeugeParameter("@DkarJobnr", element.dkar_jobnr),
				Abfragen.ErzeugeParameter("@DkarKeyAaus", element.dkar_key_aaus),
				Abfragen.ErzeugeParameter("@DkarMandant", element.dkar_mandant),
				Abfragen.ErzeugeParameter("@DkarKeyAgru", element.dkar_key_agru),
				Abfragen.ErzeugeParameter("@DkarBild", element.dkar_bild),
				Abfragen.ErzeugeParameter("@DkarEditor", element.dkar_editor),
				Abfragen.ErzeugeParameter("@DkarEditdat", element.dkar_editdat)
			};
		}

		/// <summary>
		/// Only the four key columns, matching _SqlDelete and _SqlSelectEinen.
		/// </summary>
		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Dkar element)
		{
			return new IDataParameter[]
			{
				Abfragen.ErzeugeParameter("@DkarJobnr", element.dkar_jobnr),
				Abfragen.ErzeugeParameter("@DkarKeyAaus", element.dkar_key_aaus),
				Abfragen.ErzeugeParameter("@DkarMandant", element.dkar_mandant),
				Abfragen.ErzeugeParameter("@DkarKeyAgru", element.dkar_key_agru)
			};
        }

		protected override void _SetzeAktuelleFehlermeldungenFuer(Dkar element)
		{
			// Replaces the previous messages with the result of checking this element.
			AktuelleFehlermeldungen = new DkarPruefung().Pruefe(element);
		}
	}
}
