/*
 * Hands each TrfsPosition through unchanged, as export input and CSV row share one type.
 */
using ElvoNex.Tools.CsvExport;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class TrfsExportCsvWandler : CsvWandlerBasis<TrfsPosition, TrfsPosition>
    {
        protected override TrfsPosition _Wandle
            (TrfsPosition export)
        {
            return export;
        }
    }
}
