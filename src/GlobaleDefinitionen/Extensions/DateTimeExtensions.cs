using System;
using System.Globalization;

namespace GlobaleDefinitionen.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime SetzeZeitAufTagesAnfang(this DateTime datum)
        {
            return datum.Date;
        }

        /// <summary>
        /// The last moment of the day that SQL Server's datetime can hold, 23:59:59.997.
        /// </summary>
        public static DateTime SetzeZeitAufTagesEnde(this DateTime datum)
        {
            return datum.Date.AddDays(1).AddMilliseconds(-3);
        }

        public static string DatumAlsString(this DateTime datum)
        {
            return datum.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
        }
    }
}
