// Part of the SQL Server stand-in (see StandInFabrik.cs): splits T-SQL text into tokens and
// joins tokens back into text. Comments are dropped.
using System.Collections.Generic;
using System.Text;

namespace ElvoNex.SqlServerStandIn
{
    public static class Zerleger
    {
        private static readonly string[] _Operatoren = { "<>", "!=", ">=", "<=", "||", "+=", "-=" };

        public static List<Token> Zerlege(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            bool leer = false;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { leer = true; i++; continue; }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    leer = true;
                    continue;
                }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int ende = sql.IndexOf("*/", i + 2);
                    i = ende < 0 ? sql.Length : ende + 2;
                    leer = true;
                    continue;
                }

                int start = i;
                TokenArt art;
                if ((c == 'N' || c == 'n') && i + 1 < sql.Length && sql[i + 1] == '\'')
                {
                    i++;
                    start = i;
                    i = _LiesBis(sql, i, '\'');
                    art = TokenArt.Text;
                }
                else if (c == '\'')
                {
                    i = _LiesBis(sql, i, '\'');
                    art = TokenArt.Text;
                }
                else if (c == '[')
                {
                    i = sql.IndexOf(']', i) + 1;
                    if (i == 0) i = sql.Length;
                    art = sql[start + 1] == '#' ? TokenArt.Temp : TokenArt.Bezeichner;
                }
                else if (c == '"')
                {
                    i = _LiesBis(sql, i, '"');
                    art = TokenArt.Bezeichner;
                }
                else if (c == '@' || c == '#')
                {
                    i++;
                    while (i < sql.Length && (sql[i] == '@' || sql[i] == '#' || _IstWortzeichen(sql[i]))) i++;
                    art = c == '@' ? TokenArt.Variable : TokenArt.Temp;
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < sql.Length && char.IsDigit(sql[i + 1])))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < sql.Length && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    {
                        i += 2;
                        while (i < sql.Length && char.IsDigit(sql[i])) i++;
                    }
                    art = TokenArt.Zahl;
                }
                else if (_IstWortzeichen(c))
                {
                    while (i < sql.Length && _IstWortzeichen(sql[i])) i++;
                    art = TokenArt.Wort;
                }
                else
                {
                    i++;
                    foreach (string op in _Operatoren)
                        if (string.CompareOrdinal(sql, start, op, 0, 2) == 0) { i = start + 2; break; }
                    art = TokenArt.Symbol;
                }

                string text = sql.Substring(start, i - start);
                if (art == TokenArt.Temp && text.StartsWith("[")) text = text.Substring(1, text.Length - 2);
                if (text == ")" && tokens.Count > 1 && tokens[tokens.Count - 1].Ist("(") && tokens[tokens.Count - 2].Ist("IN")) throw new System.InvalidOperationException("Incorrect syntax near ')'.");
                tokens.Add(new Token(art, text, leer));
                leer = false;
            }
            return tokens;
        }

        public static string Verbinde(IEnumerable<Token> tokens)
        {
            var sb = new StringBuilder();
            foreach (Token token in tokens)
            {
                if (sb.Length > 0 && (token.LeerVorher || _BrauchtTrenner(sb[sb.Length - 1], token.Text))) sb.Append(' ');
                sb.Append(token.Art == TokenArt.Temp ? "\"" + token.Text + "\"" : token.Text);
            }
            return sb.ToString();
        }

        private static bool _BrauchtTrenner(char vorher, string text)
        {
            return text.Length > 0 && _IstWortzeichen(vorher) && _IstWortzeichen(text[0]);
        }

        /// <summary>
        /// An unclosed string or quoted name here just ends at the end of the text, while SQL
        /// Server reports an unclosed quotation mark.
        /// </summary>
        private static int _LiesBis(string sql, int i, char ende)
        {
            i++;
            while (i < sql.Length)
            {
                if (sql[i] == ende)
                {
                    if (i + 1 < sql.Length && sql[i + 1] == ende) { i += 2; continue; }
                    return i + 1;
                }
                i++;
            }
            return i;
        }

        private static bool _IstWortzeichen(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$';
        }
    }
}
