/*
 * Reads and writes image rows of dbo.shbi, each identified by image number, aaus key, agru key,
 * shop key and client. All SQL strings use the same parameter names as the two parameter lists.
 * The speicherung list fills every placeholder of the insert and the update, and the loeschung
 * list fills the five key placeholders of the select-one and the delete. Rows read back are marked
 * as stored, and element validation is delegated to ShbiPruefung.
 */
using System;
using System.Data;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
	public class ShbiMapper : DatenMapper<Shbi>, IShbiMapper
	{
		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			// Returns only the client column, one row per image row of the client.
			this._SqlSelectKurzliste = @"SELECT shbi_mandant FROM dbo.shbi WHERE shbi_mandant = @Mandant";
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
			this._SqlSelectAlle = @"SELECT * FROM dbo.shbi WHERE shbi_mandant = @Mandant";
			this._SqlSelectEinen = @"SELECT * FROM dbo.shbi WHERE shbi_Bildnr = @ShbiBildnr   AND shbi_key_aaus = @ShbiKeyAaus   AND shbi_key_agru = @ShbiKeyAgru   AND shbi_key_shop = @ShbiKeyShop   AND shbi_mandant = @ShbiMandant";
			this._SqlDelete = @"DELETE FROM dbo.shbi WHERE shbi_Bildnr = @ShbiBildnr   AND shbi_key_aaus = @ShbiKeyAaus   AND shbi_key_agru = @ShbiKeyAgru   AND shbi_key_shop = @ShbiKeyShop   AND shbi_mandant = @ShbiMandant";
			// Only rank, image name, editor and edit time can change. The five key columns
			// identify the row.
			this._SqlUpdate = @" UPDATE dbo.shbi    SET shbi_Rang = @ShbiRang,        shbi_Bildname = @ShbiBildname,        shbi_editor = @ShbiEditor,        shbi_Editdat = @ShbiEditdat WHERE shbi_Bildnr = @ShbiBildnr   AND shbi_key_aaus = @ShbiKeyAaus   AND shbi_key_agru = @ShbiKeyAgru   AND shbi_key_shop = @ShbiKeyShop   AND shbi_mandant = @ShbiMandant";
			this._SqlInsert = @"INSERT dbo.shbi (shbi_Bildnr, shbi_key_aaus, shbi_key_agru, shbi_key_shop,   shbi_mandant, shbi_Rang, shbi_Bildname, shbi_editor,   shbi_Editdat) VALUES (@ShbiBildnr, @ShbiKeyAaus, @ShbiKeyAgru, @ShbiKeyShop,   @ShbiMandant, @ShbiRang, @ShbiBildname, @ShbiEditor,   @ShbiEditdat)";
			// Removes every image row of a client at once. Its @Mandant parameter is not among
			// those built by _ErstelleParameterListeFuerLoeschung.
			this._SqlDeleteFuerFilter = @"DELETE FROM dbo.shbi WHERE shbi_mandant = @Mandant";
		}

		protected override void _PruefeSchluesselFelder(Shbi element)
		{
			// Image number, aaus key, shop key and client must be positive. shbi_key_agru is not
			// checked, so 0 there passes.
			if (element.shbi_bildnr <= 0 || element.shbi_key_aaus <= 0 || element.shbi_key_shop <= 0 || element.shbi_mandant <= 0)
				throw new ArgumentException();
		}

		public override Shbi ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			Shbi result = new Shbi();

			// Column names are matched exactly as the database spells them, for example
			// shbi_Bildnr, shbi_Rang and shbi_Editdat.
			result.shbi_bildnr = this._ErmittleWert<byte>(datensatz, "shbi_Bildnr");
			result.shbi_key_aaus = this._ErmittleWert<byte>(datensatz, "shbi_key_aaus");
			result.shbi_key_agru = this._ErmittleWert<int>(datensatz, "shbi_key_agru");
			result.shbi_key_shop = this._ErmittleWert<short>(datensatz, "shbi_key_shop");
			result.shbi_mandant = this._ErmittleWert<byte>(datensatz, "shbi_mandant");
			result.shbi_rang = this._ErmittleWert<byte>(datensatz, "shbi_Rang");
			result.shbi_bildname = this._ErmittleWert<string>(datensatz, "shbi_Bildname");
			result.shbi_editor = this._ErmittleWert<short>(datensatz, "shbi_editor");
			result.shbi_editdat = this._ErmittleWert<System.DateTime>(datensatz, "shbi_Editdat");
			result.Status = ElementStatus.Gespeichert;

			return result;
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Shbi element)
		{
			// Nine parameters: the five key values used in the update's WHERE clause and four data
			// values.
			return new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@ShbiBildnr", element.shbi_bildnr),
				this.Abfragen.ErzeugeParameter("@ShbiKeyAaus", element.shbi_key_aaus),
				this.Abfragen.ErzeugeParameter("@ShbiKeyAgru", element.shbi_key_agru),
				this.Abfragen.ErzeugeParameter("@ShbiKeyShop", element.shbi_key_shop),
				this.Abfragen.ErzeugeParameter("@ShbiMandant", element.shbi_mandant),
				this.Abfragen.ErzeugeParameter("@ShbiRang", element.shbi_rang),
				this.Abfragen.ErzeugeParameter("@ShbiBildname", element.shbi_bildname),
				this.Abfragen.ErzeugeParameter("@ShbiEditor", element.shbi_editor),
				this.Abfragen.ErzeugeParameter("@ShbiEditdat", element.shbi_editdat)
			};
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Shbi element)
		{
			// Only the five key columns, the same set the select-one statement needs.
			return new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@ShbiBildnr", element.shbi_bildnr),
				this.Abfragen.ErzeugeParameter("@ShbiKeyAaus", element.shbi_key_aaus),
				this.Abfragen.ErzeugeParameter("@ShbiKeyAgru", element.shbi_key_agru),
				this.Abfragen.ErzeugeParameter("@ShbiKeyShop", element.shbi_key_shop),
				this.Abfragen.ErzeugeParameter("@ShbiMandant", element.shbi_mandant)
			};
		}

		protected override void _SetzeAktuelleFehlermeldungenFuer(Shbi element)
		{
			// Overwrites the current error messages with ShbiPruefung's result for this element.
			this.AktuelleFehlermeldungen = new ShbiPruefung().Pruefe(element);
		}
	}
}
