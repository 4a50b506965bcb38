/*
 * Its one method maps an EAN string to another string.
 */
namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    public interface IEanPruefsummenErmittler
    {

        string Ermittle(string ean);
    }
}
