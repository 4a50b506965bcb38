// Part of the SQL Server stand-in (see StandInFabrik.cs): the built-in functions of T-SQL that
// SQLite lacks, registered on each connection. Dates are text in the form the SQLite provider
// writes them, "yyyy-MM-dd HH:mm:ss.FFFFFFF".
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace ElvoNex.SqlServerStandIn
{
    public static class SqlServerFunktionen
    {
        public const string Datumsformat = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        /// <summary>
        /// The time the running statement began: GETDATE gives one value within a statement, as in SQL Server.
        /// </summary>
        [ThreadStatic] public static DateTime? Anweisungszeit;

        public static void Registriere(SqliteConnection verbindung)
        {
            verbindung.CreateFunction("GETDATE", () => AlsText(Anweisungszeit ?? DateTime.Now), false);
            // Parts such as millisecond have no case of their own and count as days here, in
            // DATEADD, DATEDIFF and DATEPART (which gives the day of the month), where SQL Server
            // works in milliseconds.
            verbindung.CreateFunction("DATEADD", (object[] a) => a[1] == null || a[2] == null ? null : AlsText(_Addiere((string)a[0], Convert.ToInt32(a[1]), AlsDatum(a[2]))), false);
            verbindung.CreateFunction("DATEDIFF", (object[] a) => a[1] == null || a[2] == null ? (long?)null : _Differenz((string)a[0], AlsDatum(a[1]), AlsDatum(a[2])), true);
            verbindung.CreateFunction("DATEPART", (object[] a) => a[1] == null ? (long?)null : _Teil((string)a[0], AlsDatum(a[1])), true);
            verbindung.CreateFunction("YEAR", (object d) => d == null ? (long?)null : AlsDatum(d).Year, true);
            verbindung.CreateFunction("MONTH", (object d) => d == null ? (long?)null : AlsDatum(d).Month, true);
            verbindung.CreateFunction("DAY", (object d) => d == null ? (long?)null : AlsDatum(d).Day, true);
            verbindung.CreateFunction("SQL_CONVERT", (object[] a) => Wandle((string)a[0], a[1], a.Length > 2 && a[2] != null ? Convert.ToInt32(a[2]) : 0), true);
            verbindung.CreateFunction("SQL_LEFT", (object s, object n) => s == null ? null : _Text(s).Substring(0, Math.Min(_Text(s).Length, Math.Max(0, Convert.ToInt32(n)))), true);
            verbindung.CreateFunction("SQL_RIGHT", (object s, object n) => s == null ? null : _Text(s).Substring(Math.Max(0, _Text(s).Length - Convert.ToInt32(n))), true);
            verbindung.CreateFunction("LEN", (object s) => s == null ? (long?)null : _Text(s).TrimEnd(' ').Length, true);
            // Text gives its count of characters here, where SQL Server gives bytes, two for each
            // character of nvarchar.
            verbindung.CreateFunction("DATALENGTH", (object s) => s == null ? (long?)null : s is byte[] b ? b.Length : _Text(s).Length, true);
            verbindung.CreateFunction("CHARINDEX", (object[] a) => a[0] == null || a[1] == null ? (long?)null
                : _Text(a[1]).IndexOf(_Text(a[0]), Math.Max(0, (a.Length > 2 ? Convert.ToInt32(a[2]) : 1) - 1), StringComparison.OrdinalIgnoreCase) + 1, true);
            // A negative or NULL count gives an empty text here, for REPLICATE and SPACE alike,
            // where SQL Server gives NULL.
            verbindung.CreateFunction("REPLICATE", (object s, object n) => s == null ? null : string.Concat(Enumerable.Repeat(_Text(s), Math.Max(0, Convert.ToInt32(n)))), true);
            verbindung.CreateFunction("SPACE", (object n) => new string(' ', Math.Max(0, Convert.ToInt32(n))), true);
            verbindung.CreateFunction("STUFF", (object[] a) => a[0] == null ? null : _Stuff(_Text(a[0]), Convert.ToInt32(a[1]), Convert.ToInt32(a[2]), a[3] == null ? "" : _Text(a[3])), true);
            verbindung.CreateFunction("CEILING", (object x) => x == null ? (double?)null : Math.Ceiling(Convert.ToDouble(x, CultureInfo.InvariantCulture)), true);
            verbindung.CreateFunction("FLOOR", (object x) => x == null ? (double?)null : Math.Floor(Convert.ToDouble(x, CultureInfo.InvariantCulture)), true);
            verbindung.CreateFunction("ISNUMERIC", (object x) => x != null && double.TryParse(_Text(x), NumberStyles.Any, CultureInfo.InvariantCulture, out _) ? 1L : 0L, true);
            verbindung.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
            // Nothing is decrypted: bytes are read as UTF-8 and other values pass through, whereas
            // SQL Server decrypts with an opened symmetric key and gives NULL without one.
            verbindung.CreateFunction("DECRYPTBYKEY", (object x) => x is byte[] b ? System.Text.Encoding.UTF8.GetString(b) : x, true);
        }

        public static string AlsText(DateTime datum)
        {
            return datum.ToString(Datumsformat, CultureInfo.InvariantCulture);
        }

        public static DateTime AlsDatum(object wert)
        {
            if (wert is string text) return DateTime.Parse(text, CultureInfo.InvariantCulture);
            // A number counts days from 1900-01-01, as in SQL Server.
            return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(wert, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// CONVERT(type, value, style) and CAST(value AS type) of a date.
        /// </summary>
        public static object Wandle(string typ, object wert, int stil)
        {
            if (wert == null) return null;
            string basis = typ.Split('(')[0].ToLowerInvariant();
            int laenge = typ.Contains("(") && int.TryParse(typ.Split('(', ',', ')')[1], out int l) ? l : -1;
            switch (basis)
            {
                case "date" when wert is string datum && stil > 0 && !_IstDatum(datum):
                    return AlsText(DateTime.ParseExact(datum.Trim(), _Format(stil), CultureInfo.InvariantCulture));
                case "date":
                    return AlsText(AlsDatum(wert).Date);
                case "datetime":
                case "datetime2":
                case "smalldatetime":
                    return wert is string s && stil > 0 ? AlsText(DateTime.ParseExact(s.Trim(), _Format(stil), CultureInfo.InvariantCulture)) : AlsText(AlsDatum(wert));
                case "time":
                    return AlsDatum(wert).ToString("HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture);
                case "int":
                case "bigint":
                case "smallint":
                case "tinyint":
                    return (long)Math.Truncate(Convert.ToDouble(wert is string z ? z.Trim() : wert, CultureInfo.InvariantCulture));
                case "bit":
                    return Convert.ToDouble(wert, CultureInfo.InvariantCulture) != 0 ? 1L : 0L;
                case "decimal":
                case "numeric":
                case "money":
                case "float":
                case "real":
                    double zahl = Convert.ToDouble(wert is string d ? d.Trim() : wert, CultureInfo.InvariantCulture);
                    // Without a scale, decimal and numeric keep every digit here, where SQL
                    // Server's default scale 0 rounds them to whole numbers.
                    int stellen = typ.Split(',').Length > 1 ? int.Parse(typ.Split(',')[1].TrimEnd(')')) : basis == "money" ? 4 : -1;
                    return stellen >= 0 ? Math.Round(zahl, stellen, MidpointRounding.AwayFromZero) : zahl;
                default:
                    string text = wert is string t && stil > 0 && _IstDatum(t) ? AlsDatum(t).ToString(_Format(stil), CultureInfo.InvariantCulture)
                        : wert is double g ? g.ToString(CultureInfo.InvariantCulture) : _Text(wert);
                    // A varchar or char without a length is not cut here, where CAST and CONVERT
                    // in SQL Server cut it to 30 characters.
                    if (laenge >= 0 && text.Length > laenge) text = text.Substring(0, laenge);
                    if (laenge >= 0 && (basis == "char" || basis == "nchar")) text = text.PadRight(laenge);
                    return text;
            }
        }

        private static bool _IstDatum(string text)
        {
            return text.Length >= 10 && text[4] == '-' && text[7] == '-' && char.IsDigit(text[0]);
        }

        private static string _Format(int stil)
        {
            switch (stil % 100)
            {
                // Styles 101 and 102 reach cases 1 and 2 here and give two-digit years, and 100
                // reaches the default, where SQL Server gives mm/dd/yyyy, yyyy.mm.dd and mon dd
                // yyyy hh:miAM.
                case 1: return "MM/dd/yy";
                case 2: return "yy.MM.dd";
                case 3: return stil > 100 ? "dd/MM/yyyy" : "dd/MM/yy";
                case 4: return stil > 100 ? "dd.MM.yyyy" : "dd.MM.yy";
                case 5: return stil > 100 ? "dd-MM-yyyy" : "dd-MM-yy";
                case 8: return "HH:mm:ss";
                case 12: return stil > 100 ? "yyyyMMdd" : "yyMMdd";
                case 20: return "yyyy-MM-dd HH:mm:ss";
                case 21: return "yyyy-MM-dd HH:mm:ss.fff";
                case 23: return "yyyy-MM-dd";
                case 26: return "yyyy-MM-ddTHH:mm:ss.fff";
                default: return stil == 101 ? "MM/dd/yyyy" : stil == 102 ? "yyyy.MM.dd" : "yyyy-MM-dd HH:mm:ss";
            }
        }

        private static string _Text(object wert)
        {
            return Convert.ToString(wert, CultureInfo.InvariantCulture);
        }

        private static string _Stuff(string text, int start, int laenge, string ersatz)
        {
            if (start < 1 || start > text.Length) return null;
            return text.Substring(0, start - 1) + ersatz + text.Substring(Math.Min(text.Length, start - 1 + laenge));
        }

        private static string _Teilname(string teil)
        {
            switch (teil.ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear";
                case "dd": case "d": case "day": return "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "weekday": return "weekday";
                case "isowk": case "isoww": case "iso_week": return "iso_week";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                default: return teil.ToLowerInvariant();
            }
        }

        private static DateTime _Addiere(string teil, int anzahl, DateTime datum)
        {
            switch (_Teilname(teil))
            {
                case "year": return datum.AddYears(anzahl);
                case "quarter": return datum.AddMonths(3 * anzahl);
                case "month": return datum.AddMonths(anzahl);
                case "week": return datum.AddDays(7 * anzahl);
                case "hour": return datum.AddHours(anzahl);
                case "minute": return datum.AddMinutes(anzahl);
                case "second": return datum.AddSeconds(anzahl);
                default: return datum.AddDays(anzahl);
            }
        }

        /// <summary>
        /// Counts the boundaries of the part between the two dates, as SQL Server does.
        /// </summary>
        private static long _Differenz(string teil, DateTime von, DateTime bis)
        {
            switch (_Teilname(teil))
            {
                case "year": return bis.Year - von.Year;
                case "quarter": return (bis.Year - von.Year) * 4 + (bis.Month - 1) / 3 - (von.Month - 1) / 3;
                case "month": return (bis.Year - von.Year) * 12 + bis.Month - von.Month;
                case "week": return ((bis.Date - von.Date).Days + (int)von.DayOfWeek - (int)bis.DayOfWeek) / 7;
                case "hour": return (long)(new DateTime(bis.Year, bis.Month, bis.Day, bis.Hour, 0, 0) - new DateTime(von.Year, von.Month, von.Day, von.Hour, 0, 0)).TotalHours;
                case "minute": return (long)(bis.AddSeconds(-bis.Second).AddTicks(-(bis.Ticks % TimeSpan.TicksPerSecond)) - von.AddSeconds(-von.Second).AddTicks(-(von.Ticks % TimeSpan.TicksPerSecond))).TotalMinutes;
                case "second": return (long)(bis.AddTicks(-(bis.Ticks % TimeSpan.TicksPerSecond)) - von.AddTicks(-(von.Ticks % TimeSpan.TicksPerSecond))).TotalSeconds;
                default: return (bis.Date - von.Date).Days;
            }
        }

        private static long _Teil(string teil, DateTime datum)
        {
            switch (_Teilname(teil))
            {
                case "year": return datum.Year;
                case "quarter": return (datum.Month - 1) / 3 + 1;
                case "month": return datum.Month;
                case "dayofyear": return datum.DayOfYear;
                case "week": return (datum.DayOfYear + (int)new DateTime(datum.Year, 1, 1).DayOfWeek - 1) / 7 + 1;
                // Sunday is always 1 here, as with SQL Server's US English default, and SET
                // DATEFIRST is not followed.
                case "weekday": return (int)datum.DayOfWeek + 1;
                case "iso_week": return ISOWeek.GetWeekOfYear(datum);
                case "hour": return datum.Hour;
                case "minute": return datum.Minute;
                case "second": return datum.Second;
                default: return datum.Day;
            }
        }
    }
}
