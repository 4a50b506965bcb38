// Part of the SQL Server stand-in (see StandInFabrik.cs): rewrites one T-SQL statement into
// SQLite. Each rewrite is there because a statement of the data-access layer needs it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.SqlServerStandIn
{
    public class Uebersetzer
    {
        private static readonly HashSet<string> _Tabellenhinweise = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX", "PAGLOCK", ","
        };

        private static readonly HashSet<string> _Datumstypen = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "date", "datetime", "datetime2", "smalldatetime", "time"
        };

        private static readonly HashSet<string> _Textfunktionen = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SQL_CONVERT", "LTRIM", "RTRIM", "TRIM", "substr", "SQL_LEFT", "SQL_RIGHT", "UPPER", "LOWER", "REPLACE",
            "REPLICATE", "SPACE", "STUFF", "STR", "FORMAT", "CONCAT", "IFNULL", "COALESCE", "DECRYPTBYKEY"
        };

        private static readonly HashSet<string> _Schluesselwoerter = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "AND", "OR", "NOT", "IN", "THEN", "ELSE", "WHEN", "SELECT", "WHERE", "ON", "AS", "BY", "EXISTS", "RETURN", "CASE"
        };

        /// <summary>
        /// SUBSTRING becomes substr, which counts a negative start from the end ('abc', -1, 2 gives
        /// 'c'), where SQL Server counts from before the first character and gives '';
        /// SCOPE_IDENTITY becomes last_insert_rowid, which gives the connection's last rowid or 0,
        /// where SQL Server gives NULL when the scope inserted nothing.
        /// </summary>
        private static readonly Dictionary<string, string> _Umbenennungen = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "ISNULL", "IFNULL" }, { "LEFT", "SQL_LEFT" }, { "RIGHT", "SQL_RIGHT" }, { "SUBSTRING", "substr" },
            { "SYSDATETIME", "GETDATE" }, { "SCOPE_IDENTITY", "last_insert_rowid" }, { "STRING_AGG", "group_concat" }
        };

        private readonly Func<string, bool> _IstTextspalte;
        private readonly Datenbankobjekte _Datenbankobjekte;
        private readonly ICollection<string> _Tabellenvariablen;

        public Uebersetzer(Func<string, bool> istTextspalte, Datenbankobjekte datenbankobjekte, ICollection<string> tabellenvariablen)
        {
            _IstTextspalte = istTextspalte;
            _Datenbankobjekte = datenbankobjekte;
            _Tabellenvariablen = tabellenvariablen;
        }

        public string Uebersetze(List<Token> anweisung)
        {
            return Zerleger.Verbinde(UebersetzeTokens(anweisung));
        }

        public List<Token> UebersetzeTokens(List<Token> anweisung)
        {
            var t = new List<Token>(anweisung.Select(x => new Token(x.Art, x.Text, x.LeerVorher)));
            _ErsetzeDatenbankfunktionen(t);
            _EntferneTabellenhinweise(t);
            _ErsetzeForXmlPath(t);
            _QualifiziereJoinSpalten(t);
            for (int i = 0; i < t.Count; i++)
            {
                Token token = t[i];
                if (token.Art == TokenArt.Variable)
                {
                    token.Text = token.Text.ToLowerInvariant();
                    // @@rowcount becomes changes(), which counts only the rows changed by the last
                    // INSERT, UPDATE or DELETE, where @@ROWCOUNT also counts the rows a SELECT
                    // returned.
                    if (_Tabellenvariablen.Contains(token.Text)) token.Art = TokenArt.Temp;
                    else if (token.Text == "@@identity") { t[i] = new Token(TokenArt.Wort, "last_insert_rowid", token.LeerVorher); t.InsertRange(i + 1, _Zerlege("()")); }
                    else if (token.Text == "@@rowcount") { t[i] = new Token(TokenArt.Wort, "changes", token.LeerVorher); t.InsertRange(i + 1, _Zerlege("()")); }
                    continue;
                }
                if (token.Art != TokenArt.Wort) continue;
                bool aufruf = i + 1 < t.Count && t[i + 1].Ist("(");
                // IFNULL keeps the type of the value it picks, whereas SQL Server's ISNULL
                // converts the second argument to the type of the first, cutting a longer text to
                // the first one's length.
                if (aufruf && _Umbenennungen.ContainsKey(token.Text)) token.Text = _Umbenennungen[token.Text];
                else if (token.Ist("CURRENT_TIMESTAMP")) { token.Text = "GETDATE"; t.InsertRange(i + 1, _Zerlege("()")); }
                else if (aufruf && (token.Ist("DATEADD") || token.Ist("DATEDIFF") || token.Ist("DATEPART") || token.Ist("DATENAME")) && t[i + 2].Art == TokenArt.Wort)
                    t[i + 2] = new Token(TokenArt.Text, "'" + t[i + 2].Text + "'", false);
                else if (aufruf && token.Ist("CONVERT")) _ErsetzeConvert(t, i);
                else if (aufruf && token.Ist("CAST")) _ErsetzeCast(t, i);
                else if (aufruf && token.Ist("OBJECT_ID")) _ErsetzeObjectId(t, i);
            }
            _ErsetzeAliasZuweisungen(t);
            _ErsetzeVerkettung(t);
            _ErsetzeTop(t);
            _ErsetzeOffsetFetch(t);
            return _PasseAnweisungAn(t);
        }

        /// <summary>
        /// Column definitions of CREATE TABLE: IDENTITY becomes INTEGER PRIMARY KEY AUTOINCREMENT,
        /// text columns compare without case like SQL Server's default collation.
        /// </summary>
        public static List<Token> PasseTabellendefinitionAn(List<Token> t, int offen)
        {
            int zu = Schliessend(t, offen);
            var spalten = TeileAnKommas(t, offen + 1, zu);
            var neu = new List<List<Token>>();
            string identitaet = null;
            foreach (List<Token> spalte in spalten)
            {
                var s = spalte.Where(x => !x.Ist("CLUSTERED") && !x.Ist("NONCLUSTERED")).ToList();
                if (s.Count == 0) continue;
                for (int i = 0; i < s.Count; i++)
                {
                    if (s[i].Ist("(") && i + 2 < s.Count && s[i + 1].Ist("max") && s[i + 2].Ist(")")) { s.RemoveRange(i, 3); break; }
                }
                int identity = s.FindIndex(x => x.Ist("IDENTITY"));
                if (identity > 0)
                {
                    int ende = identity + 1 < s.Count && s[identity + 1].Ist("(") ? Schliessend(s, identity + 1) : identity;
                    identitaet = s[0].Text;
                    // The column keeps only its name, and IDENTITY(seed, increment), NOT NULL and
                    // any other clause are dropped, so numbering starts at 1 and steps by 1, where
                    // SQL Server follows the seed and the increment.
                    s = new List<Token> { s[0] };
                    s.AddRange(_Zerlege("INTEGER PRIMARY KEY AUTOINCREMENT"));
                }
                else if (s.Count > 1 && s[1].Art == TokenArt.Wort && new[] { "char", "varchar", "nchar", "nvarchar", "text", "ntext", "sysname" }.Any(x => s[1].Ist(x)))
                {
                    int nachTyp = s.Count > 2 && s[2].Ist("(") ? Schliessend(s, 2) + 1 : 2;
                    // SQLite's NOCASE folds only the ASCII letters A to Z, so 'Ä' and 'ä' stay
                    // different here, where SQL Server's case-insensitive collations treat them as
                    // equal.
                    s.InsertRange(nachTyp, _Zerlege("COLLATE NOCASE"));
                }
                neu.Add(s);
            }
            if (identitaet != null)
            {
                // SQLite has one key for an AUTOINCREMENT column; a table key beside it stays unique.
                foreach (List<Token> s in neu)
                {
                    int pk = s.FindIndex(x => x.Ist("PRIMARY"));
                    if (pk >= 0 && (s[0].Ist("PRIMARY") || s[0].Ist("CONSTRAINT"))) { s.RemoveRange(pk, 2); s.Insert(pk, new Token(TokenArt.Wort, "UNIQUE", true)); }
                }
            }
            var ergebnis = t.Take(offen + 1).ToList();
            for (int i = 0; i < neu.Count; i++)
            {
                if (i > 0) ergebnis.Add(new Token(TokenArt.Symbol, ",", false));
                ergebnis.AddRange(neu[i]);
            }
            ergebnis.AddRange(t.Skip(zu));
            return ergebnis;
        }

        public static int Schliessend(List<Token> t, int offen)
        {
            int tiefe = 0;
            for (int i = offen; i < t.Count; i++)
            {
                if (t[i].Ist("(")) tiefe++;
                else if (t[i].Ist(")") && --tiefe == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>
        /// The token lists between the commas at the top level of t[von..bis).
        /// </summary>
        public static List<List<Token>> TeileAnKommas(List<Token> t, int von, int bis)
        {
            var teile = new List<List<Token>> { new List<Token>() };
            int tiefe = 0, caseTiefe = 0;
            for (int i = von; i < bis; i++)
            {
                if (t[i].Ist("(")) tiefe++;
                else if (t[i].Ist(")")) tiefe--;
                else if (t[i].Ist("CASE")) caseTiefe++;
                else if (t[i].Ist("END") && caseTiefe > 0) caseTiefe--;
                if (tiefe == 0 && caseTiefe == 0 && t[i].Ist(",")) { teile.Add(new List<Token>()); continue; }
                teile[teile.Count - 1].Add(t[i]);
            }
            return teile;
        }

        /// <summary>
        /// Index of the keyword at the top level of t[von..bis), or -1.
        /// </summary>
        public static int FindeOben(List<Token> t, string wort, int von, int bis)
        {
            int tiefe = 0;
            for (int i = von; i < bis && i < t.Count; i++)
            {
                if (t[i].Ist("(")) tiefe++;
                else if (t[i].Ist(")")) tiefe--;
                else if (tiefe == 0 && t[i].Ist(wort)) return i;
            }
            return -1;
        }

        private static List<Token> _Zerlege(string sql)
        {
            var tokens = Zerleger.Zerlege(sql);
            if (tokens.Count > 0) tokens[0].LeerVorher = true;
            return tokens;
        }

        private void _ErsetzeDatenbankfunktionen(List<Token> t)
        {
            for (int runde = 0; runde < 10; runde++)
            {
                bool ersetzt = false;
                for (int i = 0; i + 3 < t.Count; i++)
                {
                    if (!(t[i].Ist("dbo") || t[i].Ist("[dbo]")) || !t[i + 1].Ist(".") || !t[i + 3].Ist("(")) continue;
                    Datenbankfunktion funktion = _Datenbankobjekte.HoleFunktion(t[i + 2].Text.Trim('[', ']'));
                    if (funktion == null) continue;
                    int zu = Schliessend(t, i + 3);
                    List<List<Token>> argumente = TeileAnKommas(t, i + 4, zu);
                    var ersatz = new List<Token> { new Token(TokenArt.Symbol, "(", t[i].LeerVorher) };
                    foreach (Token token in funktion.Rumpf)
                    {
                        int nummer = token.Art == TokenArt.Variable ? funktion.Parameter.FindIndex(p => string.Equals(p, token.Text, StringComparison.OrdinalIgnoreCase)) : -1;
                        if (nummer < 0 || nummer >= argumente.Count) { ersatz.Add(new Token(token.Art, token.Text, token.LeerVorher)); continue; }
                        ersatz.Add(new Token(TokenArt.Symbol, "(", token.LeerVorher));
                        // Each use of a parameter in the body gets its own copy of the argument,
                        // so an argument such as NEWID() that is used twice is evaluated twice,
                        // where SQL Server evaluates it once for the call.
                        ersatz.AddRange(argumente[nummer].Select(x => new Token(x.Art, x.Text, x.LeerVorher)));
                        ersatz.Add(new Token(TokenArt.Symbol, ")", false));
                    }
                    ersatz.Add(new Token(TokenArt.Symbol, ")", false));
                    t.RemoveRange(i, zu - i + 1);
                    t.InsertRange(i, ersatz);
                    _BenenneMitTyp(t, i, i + ersatz.Count, funktion.Typ);
                    ersetzt = true;
                }
                if (!ersetzt) return;
            }
        }

        /// <summary>
        /// A bit function as the first column of a SELECT, without a name, gets the column name
        /// "sql_typ:bit", by which the Ausfuehrer gives its value as bool, as SQL Server does.
        /// </summary>
        private static void _BenenneMitTyp(List<Token> t, int von, int bis, string typ)
        {
            if (!string.Equals(typ, "bit", StringComparison.OrdinalIgnoreCase) || von == 0 || !t[von - 1].Ist("SELECT")) return;
            if (bis < t.Count && !t[bis].Ist(",") && !t[bis].Ist("FROM") && !t[bis].Ist(")")) return;
            t.InsertRange(bis, new[] { new Token(TokenArt.Wort, "AS", true), new Token(TokenArt.Bezeichner, "[sql_typ:bit]", true) });
        }

        /// <summary>
        /// (SELECT expr [AS [text()]] FROM ... FOR XML PATH('')[, TYPE][, ROOT])[.value(...)], the
        /// T-SQL way to join the texts of several rows, becomes
        /// (SELECT group_concat(v, '') FROM (SELECT expr AS v FROM ...)).
        /// </summary>
        private static void _ErsetzeForXmlPath(List<Token> t)
        {
            for (int i = t.Count - 3; i > 0; i--)
            {
                if (!t[i].Ist("FOR") || !t[i + 1].Ist("XML") || !t[i + 2].Ist("PATH")) continue;
                int offen = i, tiefe = 0;
                while (--offen >= 0 && !(t[offen].Ist("(") && tiefe-- == 0))
                    if (t[offen].Ist(")")) tiefe++;
                if (offen < 0 || !t[offen + 1].Ist("SELECT")) continue;
                int zu = Schliessend(t, offen);
                int from = FindeOben(t, "FROM", offen + 2, i);
                int listeEnde = from < 0 ? i : from;
                if (listeEnde - 2 > offen && t[listeEnde - 2].Ist("AS") && t[listeEnde - 1].Text.Equals("[text()]", StringComparison.OrdinalIgnoreCase))
                    listeEnde -= 2;
                // The texts are joined as they are, whereas FOR XML PATH('') without TYPE and
                // .value escapes characters such as & and < as &amp; and &lt;.
                var neu = _Zerlege("(SELECT group_concat(v, '') FROM (");
                neu.AddRange(t.Skip(offen + 1).Take(listeEnde - offen - 1));
                neu.AddRange(_Zerlege("AS v"));
                if (from >= 0) neu.AddRange(t.Skip(from).Take(i - from));
                neu.AddRange(_Zerlege("))"));
                int ende = zu + 1;
                if (ende + 2 < t.Count && t[ende].Ist(".") && t[ende + 1].Ist("value") && t[ende + 2].Ist("(")) ende = Schliessend(t, ende + 2) + 1;
                t.RemoveRange(offen, ende - offen);
                t.InsertRange(offen, neu);
                i = offen + neu.Count;
            }
        }

        private static void _EntferneTabellenhinweise(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Ist("(") || i + 2 >= t.Count || !t[i + 1].Ist("NOLOCK") && !t[i + 1].Ist("ROWLOCK") && !t[i + 1].Ist("UPDLOCK") && !t[i + 1].Ist("READUNCOMMITTED")) continue;
                int zu = Schliessend(t, i);
                if (!t.Skip(i + 1).Take(zu - i - 1).All(x => _Tabellenhinweise.Contains(x.Text))) continue;
                int von = i > 0 && t[i - 1].Ist("WITH") ? i - 1 : i;
                t.RemoveRange(von, zu - von + 1);
                i = von - 1;
            }
        }

        /// <summary>
        /// The ON of a join sees in SQL Server only the tables joined so far, in SQLite all tables
        /// of the statement. In a statement with a #temp table, which may repeat column names, the
        /// unqualified columns of the joined table (named table_...) get its name or alias.
        /// </summary>
        private static void _QualifiziereJoinSpalten(List<Token> t)
        {
            if (!t.Any(x => x.Art == TokenArt.Temp)) return;
            for (int i = 0; i + 3 < t.Count; i++)
            {
                if (!t[i].Ist("JOIN")) continue;
                int k = i + 1;
                if (t[k].Text.Trim('[', ']').Equals("dbo", StringComparison.OrdinalIgnoreCase) && t[k + 1].Ist(".")) k += 2;
                if (k >= t.Count || t[k].Art != TokenArt.Wort && t[k].Art != TokenArt.Bezeichner) continue;
                string tabelle = t[k].Text.Trim('[', ']'), name = tabelle;
                int on = k + 1 < t.Count && t[k + 1].Ist("AS") ? k + 2 : k + 1;
                if (on < t.Count && t[on].Art == TokenArt.Wort && !t[on].Ist("ON")) name = t[on++].Text;
                if (on >= t.Count || !t[on].Ist("ON")) continue;
                int tiefe = 0;
                for (int j = on + 1; j < t.Count; j++)
                {
                    if (t[j].Ist("(") && j + 1 < t.Count && t[j + 1].Ist("SELECT")) { j = Schliessend(t, j); continue; }
                    if (t[j].Ist("(")) tiefe++;
                    else if (t[j].Ist(")") && --tiefe < 0) break;
                    if (tiefe == 0 && new[] { "JOIN", "LEFT", "RIGHT", "INNER", "FULL", "CROSS", "WHERE", "GROUP", "ORDER", "UNION" }.Any(x => t[j].Ist(x))) break;
                    if (t[j].Art != TokenArt.Wort || !t[j].Text.StartsWith(tabelle + "_", StringComparison.OrdinalIgnoreCase)
                        || t[j - 1].Ist(".") || j + 1 < t.Count && (t[j + 1].Ist(".") || t[j + 1].Ist("("))) continue;
                    t.InsertRange(j, new[] { new Token(TokenArt.Wort, name, t[j].LeerVorher), new Token(TokenArt.Symbol, ".", false) });
                    t[j + 2].LeerVorher = false;
                    j += 2;
                }
            }
        }

        private static void _ErsetzeConvert(List<Token> t, int i)
        {
            int zu = Schliessend(t, i + 1);
            int komma = FindeOben(t, ",", i + 2, zu);
            if (komma < 0) return;
            string typ = Zerleger.Verbinde(t.Skip(i + 2).Take(komma - i - 2)).Replace(" ", "");
            t.RemoveRange(i + 2, komma - i - 2);
            t.Insert(i + 2, new Token(TokenArt.Text, "'" + typ + "'", false));
            t[i].Text = "SQL_CONVERT";
        }

        private static void _ErsetzeCast(List<Token> t, int i)
        {
            int zu = Schliessend(t, i + 1);
            int als = -1;
            for (int k = i + 2; k < zu; k++) if (t[k].Ist("AS") && FindeOben(t, "AS", k, zu) == k) als = k;
            // Only casts to a date or time type are rewritten, and others go to SQLite's CAST,
            // which ignores a length, so CAST(x AS varchar(3)) keeps the whole text where SQL
            // Server cuts it to three characters.
            if (als < 0 || !_Datumstypen.Contains(t[als + 1].Text)) return;
            string typ = Zerleger.Verbinde(t.Skip(als + 1).Take(zu - als - 1)).Replace(" ", "");
            List<Token> ausdruck = t.Skip(i + 2).Take(als - i - 2).ToList();
            t.RemoveRange(i + 2, zu - i - 2);
            t.Insert(i + 2, new Token(TokenArt.Text, "'" + typ + "'", false));
            t.Insert(i + 3, new Token(TokenArt.Symbol, ",", false));
            t.InsertRange(i + 4, ausdruck);
            t[i].Text = "SQL_CONVERT";
        }

        private static void _ErsetzeObjectId(List<Token> t, int i)
        {
            int zu = Schliessend(t, i + 1);
            string name = t[i + 2].Text.Trim('\'');
            name = name.Substring(name.LastIndexOf('.') + 1).Trim('[', ']');
            string katalog = name.StartsWith("#") ? "temp.sqlite_master" : "dbo.sqlite_master";
            t.RemoveRange(i, zu - i + 1);
            // The result is 1 or NULL, not an object id, for any catalog entry of that name,
            // indexes and views included; a second argument such as 'U' is dropped along with the
            // call.
            t.InsertRange(i, _Zerlege("(SELECT 1 FROM " + katalog + " WHERE name = '" + name.Replace("'", "''") + "')"));
        }

        /// <summary>
        /// '+' joins text in T-SQL: it becomes '||' where an operand is a text literal, a text
        /// column or a function that gives text.
        /// </summary>
        private void _ErsetzeVerkettung(List<Token> t)
        {
            for (int i = 1; i + 1 < t.Count; i++)
            {
                if (!t[i].Ist("+")) continue;
                // A text literal makes '+' a join here, so '1' + 1 gives '11', where SQL Server
                // converts the text to int and gives 2.
                if (_IstText(t, i - 1, true) || _IstText(t, i + 1, false)) t[i].Text = "||";
            }
        }

        private bool _IstText(List<Token> t, int i, bool links)
        {
            Token token = t[i];
            if (token.Art == TokenArt.Text || token.Ist("||")) return true;
            if (token.Art == TokenArt.Wort || token.Art == TokenArt.Bezeichner)
            {
                if (!links && i + 1 < t.Count && t[i + 1].Ist(".")) return i + 2 < t.Count && _IstText(t, i + 2, false);
                if (!links && i + 1 < t.Count && t[i + 1].Ist("(") && _IstErsatzfunktion(token)) return _IstText(t, i + 2, false) || _IstText(t, Schliessend(t, i + 1) - 1, true);
                if (!links && i + 1 < t.Count && t[i + 1].Ist("(")) return _Textfunktionen.Contains(token.Text);
                return _IstTextspalte(token.Text.Trim('[', ']', '"'));
            }
            if (links && token.Ist(")"))
            {
                int tiefe = 0;
                for (int k = i; k >= 0; k--)
                {
                    if (t[k].Ist(")")) tiefe++;
                    else if (t[k].Ist("(") && --tiefe == 0)
                    {
                        if (k > 0 && _IstErsatzfunktion(t[k - 1])) return _IstText(t, k + 1, false) || _IstText(t, i - 1, true);
                        if (k > 0 && t[k - 1].Art == TokenArt.Wort && !_Schluesselwoerter.Contains(t[k - 1].Text))
                            return _Textfunktionen.Contains(t[k - 1].Text);
                        return k + 1 < i && _IstText(t, i - 1, true);
                    }
                }
            }
            if (!links && token.Ist("("))
                return i + 1 < t.Count && _IstText(t, i + 1, false);
            return false;
        }

        /// <summary>
        /// ISNULL/COALESCE give text only when their first or last argument is text.
        /// </summary>
        private static bool _IstErsatzfunktion(Token token)
        {
            return token.Ist("IFNULL") || token.Ist("COALESCE");
        }

        /// <summary>
        /// An item "alias = expression" of a select list becomes "expression AS alias".
        /// </summary>
        private static void _ErsetzeAliasZuweisungen(List<Token> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Ist("SELECT")) continue;
                int start = i + 1;
                if (start < t.Count && (t[start].Ist("DISTINCT") || t[start].Ist("ALL"))) start++;
                if (start + 1 < t.Count && t[start].Ist("TOP")) start = t[start + 1].Ist("(") ? Schliessend(t, start + 1) + 1 : start + 2;
                int ende = start, tiefe = 0;
                for (; ende < t.Count; ende++)
                {
                    if (t[ende].Ist("(")) tiefe++;
                    else if (t[ende].Ist(")") && --tiefe < 0) break;
                    else if (tiefe == 0 && new[] { "FROM", "INTO", "WHERE", "GROUP", "HAVING", "ORDER", "UNION", "EXCEPT", "INTERSECT", ";" }.Any(x => t[ende].Ist(x))) break;
                }
                List<List<Token>> teile = TeileAnKommas(t, start, ende);
                if (!teile.Any(x => x.Count > 2 && (x[0].Art == TokenArt.Wort || x[0].Art == TokenArt.Bezeichner) && x[1].Ist("="))) continue;
                var neu = new List<Token>();
                foreach (List<Token> teil in teile)
                {
                    if (neu.Count > 0) neu.Add(new Token(TokenArt.Symbol, ",", false));
                    if (teil.Count > 2 && (teil[0].Art == TokenArt.Wort || teil[0].Art == TokenArt.Bezeichner) && teil[1].Ist("="))
                    {
                        neu.AddRange(teil.Skip(2));
                        neu.Add(new Token(TokenArt.Wort, "AS", true));
                        neu.Add(new Token(teil[0].Art, teil[0].Text, true));
                    }
                    else neu.AddRange(teil);
                }
                t.RemoveRange(start, ende - start);
                t.InsertRange(start, neu);
            }
        }

        /// <summary>
        /// SELECT TOP n ... becomes SELECT ... LIMIT n at the end of that SELECT.
        /// </summary>
        private static void _ErsetzeTop(List<Token> t)
        {
            for (int i = t.Count - 1; i >= 0; i--)
            {
                if (!t[i].Ist("SELECT")) continue;
                int top = i + 1 < t.Count && (t[i + 1].Ist("DISTINCT") || t[i + 1].Ist("ALL")) ? i + 2 : i + 1;
                if (top >= t.Count || !t[top].Ist("TOP")) continue;
                int ende = t[top + 1].Ist("(") ? Schliessend(t, top + 1) : top + 1;
                List<Token> anzahl = t.Skip(top + 1).Take(ende - top).ToList();
                int bis = ende + 1;
                // TOP n PERCENT becomes LIMIT -1, which returns every row, where SQL Server
                // returns n percent of them.
                if (bis < t.Count && t[bis].Ist("PERCENT")) { anzahl = _Zerlege("-1"); bis++; }
                t.RemoveRange(top, bis - top);
                int tiefe = 0, schluss = t.Count;
                for (int k = i; k < t.Count; k++)
                {
                    if (t[k].Ist("(")) tiefe++;
                    else if (t[k].Ist(")") && --tiefe < 0) { schluss = k; break; }
                }
                var limit = _Zerlege("LIMIT");
                limit.AddRange(anzahl);
                t.InsertRange(schluss, limit);
            }
        }

        private static void _ErsetzeOffsetFetch(List<Token> t)
        {
            int offset = t.FindIndex(x => x.Ist("OFFSET"));
            if (offset < 0 || offset + 2 >= t.Count || !(t[offset + 2].Ist("ROWS") || t[offset + 2].Ist("ROW"))) return;
            int fetch = t.FindIndex(offset, x => x.Ist("FETCH"));
            int only = fetch < 0 ? -1 : t.FindIndex(fetch, x => x.Ist("ONLY"));
            string ersatz = "LIMIT " + (fetch < 0 ? "-1" : Zerleger.Verbinde(t.Skip(fetch + 2).Take(only - fetch - 3)))
                            + " OFFSET " + Zerleger.Verbinde(t.Skip(offset + 1).Take(1));
            int ende = only < 0 ? offset + 2 : only;
            t.RemoveRange(offset, ende - offset + 1);
            t.InsertRange(offset, _Zerlege(ersatz));
        }

        private List<Token> _PasseAnweisungAn(List<Token> t)
        {
            if (t.Count == 0) return t;
            // A TRUNCATE below becomes DELETE FROM, which does not reset the counter SQLite keeps
            // for an AUTOINCREMENT column, so new rows continue from the old highest id, where
            // TRUNCATE TABLE restarts SQL Server's identity at its seed.
            Token erstes = t[0];
            if (erstes.Ist("SELECT"))
            {
                int into = FindeOben(t, "INTO", 1, t.Count);
                if (into > 0)
                {
                    List<Token> ziel = t.Skip(into + 1).TakeWhile((x, k) => k == 0 || x.Ist(".") || t[into + k].Ist(".")).ToList();
                    t.RemoveRange(into, ziel.Count + 1);
                    // CREATE TABLE AS gives columns without COLLATE NOCASE or a key, so text in
                    // the new table compares with case, where SQL Server's SELECT INTO keeps the
                    // source column's collation and IDENTITY.
                    var neu = _Zerlege(ziel[0].Art == TokenArt.Temp ? "CREATE TEMP TABLE" : "CREATE TABLE");
                    neu.AddRange(ziel);
                    neu.AddRange(_Zerlege("AS"));
                    neu.AddRange(t);
                    return neu;
                }
            }
            else if (erstes.Ist("INSERT") && t.Count > 1 && !t[1].Ist("INTO"))
                t.Insert(1, new Token(TokenArt.Wort, "INTO", true));
            else if (erstes.Ist("DELETE"))
                return _PasseDeleteAn(t);
            else if (erstes.Ist("UPDATE"))
                return _PasseUpdateAn(t);
            else if (erstes.Ist("TRUNCATE"))
                return _Zerlege("DELETE FROM").Concat(t.Skip(2)).ToList();
            else if (erstes.Ist("CREATE") && t.Count > 3 && t[1].Ist("TABLE"))
            {
                if (t[2].Art == TokenArt.Temp) t.Insert(1, new Token(TokenArt.Wort, "TEMP", true));
                int offen = t.FindIndex(x => x.Ist("("));
                return offen > 0 ? PasseTabellendefinitionAn(t, offen) : t;
            }
            return t;
        }

        /// <summary>
        /// DELETE x WHERE ... gets its FROM; DELETE alias FROM table alias JOIN ... deletes the rows
        /// of that table that the join finds.
        /// </summary>
        private static List<Token> _PasseDeleteAn(List<Token> t)
        {
            int from = FindeOben(t, "FROM", 1, t.Count);
            if (from < 0) { t.Insert(1, new Token(TokenArt.Wort, "FROM", true)); return t; }
            if (from == 1) return t;
            List<Token> ziel = t.Skip(1).Take(from - 1).ToList();
            List<Token> quelle = t.Skip(from + 1).ToList();
            string alias = ziel.Last().Text;
            string tabelle = _TabelleZuAlias(quelle, alias) ?? Zerleger.Verbinde(ziel);
            var neu = _Zerlege("DELETE FROM " + tabelle + " WHERE rowid IN (SELECT " + alias + ".rowid FROM");
            neu.AddRange(quelle);
            neu.AddRange(_Zerlege(")"));
            return neu;
        }

        /// <summary>
        /// UPDATE alias SET ... FROM table alias JOIN other ON cond WHERE ... becomes
        /// UPDATE table AS alias SET ... FROM other WHERE cond AND (...), the form SQLite knows.
        /// </summary>
        private static List<Token> _PasseUpdateAn(List<Token> t)
        {
            int set = FindeOben(t, "SET", 1, t.Count);
            int from = FindeOben(t, "FROM", set + 1, t.Count);
            if (set < 0 || from < 0) return t;
            int where = FindeOben(t, "WHERE", from + 1, t.Count);
            int fromEnde = where < 0 ? t.Count : where;
            string ziel = Zerleger.Verbinde(t.Skip(1).Take(set - 1));
            List<Token> quelle = t.Skip(from + 1).Take(fromEnde - from - 1).ToList();
            if (FindeOben(quelle, "LEFT", 0, quelle.Count) >= 0) return _PasseUpdateMitLeftJoinAn(t, set, from, quelle, ziel) ?? t;

            // The first table of FROM must be the target, joined to the rest by inner joins.
            int join = FindeOben(quelle, "JOIN", 0, quelle.Count);
            List<Token> erste = quelle.Take(join < 0 ? quelle.Count : join).Where(x => !x.Ist("INNER") && !x.Ist("AS")).ToList();
            string alias = erste.Last().Text;
            string tabelle = Zerleger.Verbinde(erste.Take(erste.Count == 1 || erste.Count == 3 && erste[1].Ist(".") ? erste.Count : erste.Count - 1));
            if (!string.Equals(alias, ziel, StringComparison.OrdinalIgnoreCase) && !string.Equals(tabelle, ziel, StringComparison.OrdinalIgnoreCase))
                return _OhneZielVorSetSpalten(t, set, from);

            var bedingungen = new List<Token>();
            var weitere = new List<Token>();
            int k = join;
            while (k >= 0 && k < quelle.Count)
            {
                int on = FindeOben(quelle, "ON", k + 1, quelle.Count);
                int naechster = FindeOben(quelle, "JOIN", k + 1, quelle.Count);
                int bedingungEnde = naechster < 0 ? quelle.Count : naechster;
                while (bedingungEnde > 0 && (quelle[bedingungEnde - 1].Ist("INNER"))) bedingungEnde--;
                if (weitere.Count > 0) weitere.Add(new Token(TokenArt.Symbol, ",", false));
                weitere.AddRange(quelle.Skip(k + 1).Take(on - k - 1));
                if (bedingungen.Count > 0) bedingungen.AddRange(_Zerlege("AND"));
                bedingungen.AddRange(_Zerlege("("));
                bedingungen.AddRange(quelle.Skip(on + 1).Take(bedingungEnde - on - 1));
                bedingungen.AddRange(_Zerlege(")"));
                k = naechster;
            }

            var neu = _Zerlege("UPDATE " + tabelle + " AS " + alias + " SET");
            foreach (List<Token> zuweisung in TeileAnKommas(t, set + 1, from))
            {
                if (neu.Last().Text != "SET") neu.Add(new Token(TokenArt.Symbol, ",", false));
                int punkt = zuweisung.Count > 2 && zuweisung[1].Ist(".") ? 2 : 0;
                neu.AddRange(zuweisung.Skip(punkt));
            }
            if (weitere.Count > 0)
            {
                neu.AddRange(_Zerlege("FROM"));
                neu.AddRange(weitere);
            }
            if (bedingungen.Count > 0 || where >= 0)
            {
                neu.AddRange(_Zerlege("WHERE"));
                neu.AddRange(bedingungen);
                if (where >= 0)
                {
                    if (bedingungen.Count > 0) neu.AddRange(_Zerlege("AND ("));
                    neu.AddRange(t.Skip(where + 1));
                    if (bedingungen.Count > 0) neu.AddRange(_Zerlege(")"));
                }
            }
            return neu;
        }

        /// <summary>
        /// UPDATE x SET x.col = ... FROM other: SQLite takes the SET columns without the table name.
        /// </summary>
        private static List<Token> _OhneZielVorSetSpalten(List<Token> t, int set, int from)
        {
            if (set != 2) return t;
            int tiefe = 0;
            for (int i = set + 1; i + 1 < from; i++)
            {
                bool anfang = t[i - 1].Ist("SET") || tiefe == 0 && t[i - 1].Ist(",");
                if (anfang && string.Equals(t[i].Text, t[1].Text, StringComparison.OrdinalIgnoreCase) && t[i + 1].Ist("."))
                {
                    t.RemoveRange(i, 2);
                    from -= 2;
                }
                if (t[i].Ist("(")) tiefe++;
                else if (t[i].Ist(")")) tiefe--;
            }
            return t;
        }

        /// <summary>
        /// UPDATE x SET ... FROM x LEFT JOIN ...: a SELECT over the whole FROM part computes the new
        /// values, which are written back to the rows of x by rowid.
        /// </summary>
        private static List<Token> _PasseUpdateMitLeftJoinAn(List<Token> t, int set, int from, List<Token> quelle, string ziel)
        {
            List<Token> erste = quelle.TakeWhile(x => !x.Ist("LEFT") && !x.Ist("INNER") && !x.Ist("JOIN")).Where(x => !x.Ist("AS")).ToList();
            string alias = erste.Last().Text;
            string tabelle = Zerleger.Verbinde(erste.Take(erste.Count == 1 || erste.Count == 3 && erste[1].Ist(".") ? erste.Count : erste.Count - 1));
            if (!string.Equals(alias, ziel, StringComparison.OrdinalIgnoreCase) && !string.Equals(tabelle, ziel, StringComparison.OrdinalIgnoreCase))
                return null;
            var neu = _Zerlege("UPDATE " + tabelle + " AS " + alias + " SET");
            var werte = _Zerlege("(SELECT " + alias + ".rowid AS stand_in_zeile");
            int nummer = 0;
            foreach (List<Token> zuweisung in TeileAnKommas(t, set + 1, from))
            {
                int gleich = zuweisung.FindIndex(x => x.Ist("="));
                int punkt = zuweisung.Count > 2 && zuweisung[1].Ist(".") ? 2 : 0;
                if (nummer > 0) neu.Add(new Token(TokenArt.Symbol, ",", false));
                neu.AddRange(zuweisung.Skip(punkt).Take(gleich - punkt));
                neu.AddRange(_Zerlege("= stand_in_werte.w" + nummer));
                werte.Add(new Token(TokenArt.Symbol, ",", false));
                werte.AddRange(zuweisung.Skip(gleich + 1));
                werte.AddRange(_Zerlege("AS w" + nummer++));
            }
            werte.AddRange(t.Skip(from));
            neu.AddRange(_Zerlege("FROM"));
            neu.AddRange(werte);
            neu.AddRange(_Zerlege(") AS stand_in_werte WHERE " + alias + ".rowid = stand_in_werte.stand_in_zeile"));
            return neu;
        }

        private static string _TabelleZuAlias(List<Token> quelle, string alias)
        {
            for (int i = 1; i < quelle.Count; i++)
            {
                if (!string.Equals(quelle[i].Text, alias, StringComparison.OrdinalIgnoreCase)) continue;
                int vor = quelle[i - 1].Ist("AS") ? i - 2 : i - 1;
                if (vor < 0 || quelle[vor].Art != TokenArt.Wort && quelle[vor].Art != TokenArt.Bezeichner && quelle[vor].Art != TokenArt.Temp) continue;
                if (vor >= 2 && quelle[vor - 1].Ist(".")) return Zerleger.Verbinde(quelle.Skip(vor - 2).Take(3));
                return Zerleger.Verbinde(quelle.Skip(vor).Take(1));
            }
            return null;
        }
    }
}
