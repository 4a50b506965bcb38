using System;
using System.Text.RegularExpressions;

namespace GlobaleDefinitionen.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text without the given ending, when it ends with it.
        /// </summary>
        public static string EntferneAmEnde(this string text, string ende)
        {
            if (text == null || string.IsNullOrEmpty(ende) || !text.EndsWith(ende)) return text;
            return text.Substring(0, text.Length - ende.Length);
        }

        public static string EntferneFuehrendeNullen(this string text)
        {
            return text == null ? null : text.TrimStart('0');
        }

        public static string Left(this string text, int anzahl)
        {
            if (text == null) return null;
            return text.Length <= anzahl ? text : text.Substring(0, anzahl);
        }

        public static bool IsEmptyOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// A search input without the blanks around it.
        /// </summary>
        public static string AlsSuchString(this string text)
        {
            return text == null ? null : text.Trim();
        }

        /// <summary>
        /// The wildcards of a user's search, * and ?, as the wildcards of LIKE, % and _.
        /// </summary>
        public static string ErsetzeSuchplatzhalter(this string text)
        {
            return text == null ? null : text.Replace('*', '%').Replace('?', '_');
        }

        /// <summary>
        /// A LIKE pattern from a search: the user's wildcards become those of LIKE, and a search
        /// without one finds every value that begins with it.
        /// </summary>
        public static string PasseAnFuerInSuche(this string text)
        {
            if (text == null) return null;
            string muster = text.ErsetzeSuchplatzhalter();
            return muster.Contains("%") ? muster : muster + "%";
        }

        /// <summary>
        /// IndexOf without regard to case; with nurGanzesWort, only where suche is not part of a
        /// longer name.
        /// </summary>
        public static int SafeIndexOf(this string text, string suche, bool nurGanzesWort)
        {
            if (text == null || suche == null) return -1;
            Match treffer = Regex.Match(text, nurGanzesWort ? _GanzesWort(suche) : Regex.Escape(suche), RegexOptions.IgnoreCase);
            return treffer.Success ? treffer.Index : -1;
        }

        /// <summary>
        /// Replace; with nurGanzesWort, only where alt is not part of a longer name.
        /// </summary>
        public static string SafeReplace(this string text, string alt, string neu, bool nurGanzesWort)
        {
            if (text == null || string.IsNullOrEmpty(alt)) return text;
            if (!nurGanzesWort) return text.Replace(alt, neu);
            return Regex.Replace(text, _GanzesWort(alt), neu.Replace("$", "$$"));
        }

        private static string _GanzesWort(string wort)
        {
            return @"(?<![\w])" + Regex.Escape(wort) + @"(?![\w])";
        }
    }
}
