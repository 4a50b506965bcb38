/*
 * Declares the mapper contract for ShopDaten objects, adding nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper.Artikel
{
    public interface IShopDatenMapper : IDatenMapper<ShopDaten>
    {
    }
}
