/*
 * Declares the SchaufensterArtikel mapper contract, adding nothing to the generic base.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ISchaufensterArtikelMapper : IDatenMapper<SchaufensterArtikel>
    {
    }
}
