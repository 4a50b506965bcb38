using System;
using System.Globalization;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Base of the CSV line makers: texts are put in double quotes (a quote inside is doubled),
    /// numbers and dates are written bare, decimals with _NumberFormat.
    /// </summary>
    public abstract class CsvExportSatzErstellerBasis<T> : ICsvExportSatzErsteller<T>
    {
        protected NumberFormatInfo _NumberFormat = NumberFormatInfo.InvariantInfo;

        public abstract string ErstelleZeileAus(T element);

        protected string _FormatiereString(string wert)
        {
            return "\"" + (wert ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        protected string _FormatiereIntAsString(int wert)
        {
            return wert.ToString(CultureInfo.InvariantCulture);
        }

        protected string _FormatiereDecimalAsString(decimal wert)
        {
            return wert.ToString("#,##0.##", _NumberFormat);
        }

        protected string _FormatiereDateTimeAsString(DateTime wert, string format)
        {
            return wert.ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
