/*
 * Declares a mapper for ShopDaten that defines no SQL statements. Its key check, record mapping
 * and both parameter-list builders throw NotSupportedException, so none of these inherited paths
 * can be used.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper.Artikel
{
	public class ShopDatenMapper : DatenMapper<ShopDaten>, IShopDatenMapper
	{
		protected override void _PruefeSchluesselFelder(ShopDaten element)
		{
			throw new NotSupportedException();
		}

		public override ShopDaten ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			throw new NotSupportedException();
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(ShopDaten element)
		{
			throw new NotSupportedException();
		}

		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(ShopDaten element)
		{
			throw new NotSupportedException();
		}
	}
}
