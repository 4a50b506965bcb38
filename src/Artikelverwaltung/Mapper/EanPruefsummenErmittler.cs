using ElvoNex.Datenzugriff.Artikelverwaltung;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    /// <summary>
    /// Returns the input with '@' appended. A null ean yields just "@".
    /// </summary>
    public class EanPruefsummenErmittler : IEanPruefsummenErmittler
    {
        public string Ermittle( string ean )
        {
            return string.Concat( ean, '@' );
        }
    }
}
