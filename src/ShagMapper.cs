/*
 * Reads and writes rows of dbo.shag, keyed by client, shag_key_agru and shag_key_aaus. The SQL
 * strings, the key check, the row mapping and the parameter lists share parameter and column
 * names. The speicherung list must therefore cover every placeholder in both the insert and the
 * update, and the loeschung list every placeholder in the select-one and the delete. Validation of
 * an element is delegated to ShagPruefung.
 */
using System;
using System.Data;

using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
	public class ShagMapper : DatenMapper<Shag>, IShagMapper
	{
		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			// Returns only the client column, one row per shag row of the client.
			this._SqlSelectKurzliste = @"SELECT shag_mandant FROM dbo.shag WHERE shag_mandant = @Mandant";
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
			this._SqlSelectAlle = @"SELECT * FROM dbo.shag WHERE shag_mandant = @Mandant";
			this._SqlSelectEinen = @"SELECT * FROM dbo.shag WHERE shag_key_aaus = @ShagKeyAaus   AND shag_key_agru = @ShagKeyAgru   AND shag_mandant = @ShagMandant";
			this._SqlDelete = @"DELETE FROM dbo.shag WHERE shag_key_aaus = @ShagKeyAaus   AND shag_key_agru = @ShagKeyAgru   AND shag_mandant = @ShagMandant";
			this._SqlUpdate = @" UPDATE dbo.shag    SET shag_Bild_count = @ShagBildCount,        shag_shop_list = @ShagShopList,        shag_Memo = @ShagMemo,        shag_editor = @ShagEditor,        shag_Editdat = @ShagEditdat WHERE shag_key_aaus = @ShagKeyAaus   AND shag_key_agru = @ShagKeyAgru   AND shag_mandant = @ShagMandant";
			this._SqlInsert = @"INSERT dbo.shag (shag_key_aaus, shag_key_agru, shag_mandant, shag_Bild_count,   shag_shop_list, shag_Memo, shag_editor, shag_Editdat) VALUES (@ShagKeyAaus, @ShagKeyAgru, @ShagMandant, @ShagBildCount,   @ShagShopList, @ShagMemo, @ShagEditor, @ShagEditdat)";
			// Deletes all shag rows of one client. Its @Mandant parameter is not among those built
			// by _ErstelleParameterListeFuerLoeschung.
			this._SqlDeleteFuerFilter = @"DELETE FROM dbo.shag WHERE shag_mandant = @Mandant";
		}

		protected override void _PruefeSchluesselFelder(Shag element)
		{
			// Rejects a zero or negative aaus key or client. shag_key_agru is not checked, so 0
			// there passes.
			if (element.shag_key_aaus <= 0 || element.shag_mandant <= 0)
				throw new ArgumentException();
		}

		public override Shag ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			Shag result = new Shag();

			result.shag_key_aaus = this._ErmittleWert<byte>(datensatz, "shag_key_aaus");
			result.shag_key_agru = this._ErmittleWert<int>(datensatz, "shag_key_agru");
			result.shag_mandant = this._ErmittleWert<byte>(datensatz, "shag_mandant");
			// Column names keep their database spelling, for example shag_Bild_count, shag_Memo
			// and shag_Editdat.
			result.shag_bild_count = this._ErmittleWert<byte>(datensatz, "shag_Bild_count");
			result.shag_shop_list = this._ErmittleWert<string>(datensatz, "shag_shop_list");
			result.shag_memo = this._ErmittleWert<string>(datensatz, "shag_Memo");
			result.shag_editor = this._ErmittleWert<short>(datensatz, "shag_editor");
			result.shag_editdat = this._ErmittleWert<System.DateTime>(datensatz, "shag_Editdat");
			result.Status = ElementStatus.Gespeichert;

			return result;
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Shag element)
		{
			// Eight parameters: the three key values used in the update's WHERE clause and five
			// data values.
			return new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@ShagKeyAaus", element.shag_key_aaus),
				this.Abfragen.ErzeugeParameter("@ShagKeyAgru", element.shag_key_agru),
				this.Abfragen.ErzeugeParameter("@ShagMandant", element.shag_mandant),
				this.Abfragen.ErzeugeParameter("@ShagBildCount", element.shag_bild_count),
				this.Abfragen.ErzeugeParameter("@ShagShopList", element.shag_shop_list),
				this.Abfragen.ErzeugeParameter("@ShagMemo", element.shag_memo),
				this.Abfragen.ErzeugeParameter("@ShagEditor", element.shag_editor),
				this.Abfragen.ErzeugeParameter("@ShagEditdat", element.shag_editdat)
			};
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Shag element)
		{
			return new IDataParameter[]
			{
				this.Abfragen.ErzeugeParameter("@ShagKeyAaus", element.shag_key_aaus),
				this.Abfragen.ErzeugeParameter("@ShagKeyAgru", element.shag_key_agru),
				this.Abfragen.ErzeugeParameter("@ShagMandant", element.shag_mandant)
			};
		}

		protected override void _SetzeAktuelleFehlermeldungenFuer(Shag element)
		{
			// Replaces the current error messages with the result of ShagPruefung for this
			// element.
			this.AktuelleFehlermeldungen = new ShagPruefung().Pruefe(element);
		}
	}
}
