using ElvoNex.Datenzugriff.Artikelverwaltung;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    /// <summary>
    /// Returns the EAN without check digit (e.g. 12 digits of an EAN-13) with its check digit
    /// appended: the digits are weighted 3 and 1 alternately from the right, and the check digit
    /// makes the sum a multiple of 10. A null or empty ean is returned as it is.
    /// </summary>
    public class EanPruefsummenErmittler : IEanPruefsummenErmittler
    {
        public string Ermittle( string ean )
        {
            if ( string.IsNullOrEmpty( ean ) ) return ean;
            int summe = 0;
            for ( int i = 0; i < ean.Length; i++ )
                summe += ( ean[ ean.Length - 1 - i ] - '0' ) * ( i % 2 == 0 ? 3 : 1 );
            return string.Concat( ean, ( 10 - summe % 10 ) % 10 );
        }
    }
}
