/*
 * Declares the mapper contract for AvwArtikel, adding nothing to IDatenMapper.
 */
namespace ElvoNex.Datenzugriff
{
    public interface IAvwArtikelMapper : IDatenMapper<GlobaleDefinitionen.AvwArtikel>
    {
    }
}
