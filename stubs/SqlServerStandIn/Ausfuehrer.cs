// Part of the SQL Server stand-in (see StandInFabrik.cs): runs a T-SQL batch on SQLite. It keeps
// the variables of the batch (the command's parameters among them), runs the control flow and
// DECLARE/SET itself and hands every other statement, rewritten by the Uebersetzer, to SQLite.
// The result sets are read into DataTables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace ElvoNex.SqlServerStandIn
{
    public class Ausfuehrer
    {
        private class Rueckkehr : Exception
        {
        }

        private readonly StandInVerbindung _Verbindung;
        private readonly Dictionary<string, object> _Variablen = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _Typen = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Uebersetzer _Uebersetzer;

        public Ausfuehrer(StandInVerbindung verbindung, IEnumerable<KeyValuePair<string, object>> parameter)
        {
            _Verbindung = verbindung;
            foreach (KeyValuePair<string, object> p in parameter)
                _Variablen[p.Key.StartsWith("@") ? p.Key : "@" + p.Key] = p.Value;
            _Uebersetzer = new Uebersetzer(verbindung.IstTextspalte, Datenbankobjekte.Alle, verbindung.Tabellenvariablen);
        }

        public List<DataTable> Ergebnisse { get; } = new List<DataTable>();

        public int Betroffen { get; private set; } = -1;

        public void FuehreBatchAus(string sql)
        {
            _FuehreBatchAus(Zerleger.Zerlege(sql));
        }

        public void FuehreProzedurAus(string name)
        {
            Datenbankfunktion prozedur = Datenbankobjekte.Alle.HoleProzedur(name);
            // A parameter the caller did not pass starts as null, unlike SQL Server, which uses
            // the parameter's declared default or refuses the call when it has none.
            foreach (string parameter in prozedur.Parameter)
                if (!_Variablen.ContainsKey(parameter)) _Variablen[parameter] = null;
            _FuehreBatchAus(prozedur.Rumpf);
        }

        private void _FuehreBatchAus(List<Token> tokens)
        {
            try
            {
                foreach (Anweisung anweisung in new Zerteiler(tokens).ZerteileAlle()) _FuehreAus(anweisung);
            }
            catch (Rueckkehr)
            {
            }
        }

        private void _FuehreAus(Anweisung anweisung)
        {
            if (anweisung == null) return;
            if (anweisung is Block block)
            {
                foreach (Anweisung teil in block.Anweisungen) _FuehreAus(teil);
            }
            else if (anweisung is Wenn wenn)
            {
                _FuehreAus(_IstWahr(wenn.Bedingung) ? wenn.Dann : wenn.Sonst);
            }
            else if (anweisung is Solange solange)
            {
                while (_IstWahr(solange.Bedingung)) _FuehreAus(solange.Rumpf);
            }
            else if (anweisung is Versuch versuch)
            {
                try { _FuehreAus(versuch.Rumpf); }
                catch (SqliteException) { _FuehreAus(versuch.Fang); }
            }
            else
            {
                _FuehreAus(((EinfacheAnweisung)anweisung).Tokens);
            }
        }

        private void _FuehreAus(List<Token> t)
        {
            Token erstes = t[0];
            if (erstes.Ist("DECLARE")) _Deklariere(t);
            else if (erstes.Ist("SET")) { if (t.Count > 2 && t[1].Art == TokenArt.Variable) _Setze(t); }
            else if (erstes.Ist("OPEN") || erstes.Ist("CLOSE") || erstes.Ist("PRINT") || erstes.Ist("COMMIT") || erstes.Ist("ROLLBACK")
                     || erstes.Ist("BEGIN")) { }
            else if (erstes.Ist("RETURN")) throw new Rueckkehr();
            else if (erstes.Ist("EXEC") || erstes.Ist("EXECUTE")) _RufeAuf(t);
            else if (erstes.Ist("SELECT") && _IstZuweisung(t)) _WeiseZu(t);
            else
            {
                List<Token> anweisung = _Uebersetzer.UebersetzeTokens(t);
                _Fuehre(anweisung, true);
                if (erstes.Ist("SELECT") && anweisung[0].Ist("CREATE")) _PruefeSpaltennamen(anweisung);
            }
        }

        /// <summary>
        /// SQL Server refuses SELECT ... INTO with a column named twice; SQLite numbers the second
        /// ("name:1"), so the table is dropped again and the statement refused.
        /// </summary>
        private void _PruefeSpaltennamen(List<Token> anweisung)
        {
            int tabelle = anweisung.FindIndex(x => x.Ist("TABLE"));
            string ziel = Zerleger.Verbinde(anweisung.Skip(tabelle + 1).TakeWhile(x => !x.Ist("AS")));
            DataTable spalten = _Fuehre(Zerleger.Zerlege("SELECT * FROM " + ziel + " LIMIT 0"), false);
            string doppelt = spalten.Columns.Cast<DataColumn>().Select(x => x.ColumnName).FirstOrDefault(x => Regex.IsMatch(x, @":\d+$"));
            if (doppelt == null) return;
            _Fuehre(Zerleger.Zerlege("DROP TABLE " + ziel), false);
            throw new InvalidOperationException("Column name '" + doppelt.Split(':')[0] + "' in table " + ziel + " is specified more than once.");
        }

        /// <summary>
        /// Runs one SQLite statement; its rows become a result set when sammeln is set.
        /// </summary>
        private DataTable _Fuehre(List<Token> anweisung, bool sammeln)
        {
            SqlServerFunktionen.Anweisungszeit = DateTime.Now;
            using (SqliteCommand command = _Verbindung.Sqlite.CreateCommand())
            {
                command.CommandText = Zerleger.Verbinde(anweisung);
                foreach (string name in anweisung.Where(x => x.Art == TokenArt.Variable).Select(x => x.Text.ToLowerInvariant()).Distinct())
                {
                    object wert;
                    if (!_Variablen.TryGetValue(name, out wert))
                        throw new InvalidOperationException("Must declare the scalar variable \"" + name + "\".");
                    command.Parameters.AddWithValue(name, _AlsSqliteWert(wert));
                }
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    DataTable tabelle = reader.FieldCount > 0 ? _Lies(reader) : null;
                    if (reader.RecordsAffected >= 0) Betroffen = Math.Max(Betroffen, 0) + reader.RecordsAffected;
                    if (tabelle != null && sammeln) Ergebnisse.Add(tabelle);
                    return tabelle;
                }
            }
        }

        private static DataTable _Lies(SqliteDataReader reader)
        {
            var tabelle = new DataTable();
            var typen = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                if (name.StartsWith("sql_typ:")) { typen[i] = name.Substring(8); name = ""; }
                string eindeutig = name;
                for (int n = 1; tabelle.Columns.Contains(eindeutig); n++) eindeutig = name + "\u0001" + n;
                tabelle.Columns.Add(eindeutig, typeof(object));
            }
            while (reader.Read())
            {
                var zeile = new object[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                    zeile[i] = reader.IsDBNull(i) ? DBNull.Value : AlsSqlServerWert(reader.GetValue(i), typen[i] ?? reader.GetDataTypeName(i));
                tabelle.Rows.Add(zeile);
            }
            return tabelle;
        }

        /// <summary>
        /// Gives a value the .NET type SQL Server gives the declared column type; a value of an
        /// expression keeps an integer as int where it fits and a real number as decimal.
        /// </summary>
        public static object AlsSqlServerWert(object wert, string typ)
        {
            string basis = (typ ?? "").Split('(')[0].Trim().ToLowerInvariant();
            switch (basis)
            {
                case "tinyint": return Convert.ToByte(wert);
                case "smallint": return Convert.ToInt16(wert);
                case "int": return Convert.ToInt32(wert);
                case "bigint": return Convert.ToInt64(wert);
                case "bit": return Convert.ToInt64(wert) != 0;
                case "decimal": case "numeric": case "money": case "smallmoney": return Convert.ToDecimal(wert, CultureInfo.InvariantCulture);
                case "float": return Convert.ToDouble(wert, CultureInfo.InvariantCulture);
                case "date": case "datetime": case "datetime2": case "smalldatetime":
                    return wert is string text ? DateTime.Parse(text, CultureInfo.InvariantCulture) : wert;
                case "uniqueidentifier": return wert is string guid ? Guid.Parse(guid) : wert;
            }
            // A value without one of the types above keeps an integer that fits as int and turns a
            // real into decimal, unlike SQL Server, where a bigint expression such as COUNT_BIG
            // gives long and a float expression gives double.
            if (wert is long zahl && zahl >= int.MinValue && zahl <= int.MaxValue) return (int)zahl;
            if (wert is double reell) return (decimal)reell;
            return wert;
        }

        private static object _AlsSqliteWert(object wert)
        {
            if (wert == null || wert is DBNull) return DBNull.Value;
            if (wert is DateTime datum) return SqlServerFunktionen.AlsText(datum);
            if (wert is decimal dezimal) return (double)dezimal;
            if (wert is Guid guid) return guid.ToString().ToUpperInvariant();
            if (wert is Enum) return Convert.ToInt64(wert);
            if (wert is char zeichen) return zeichen.ToString();
            return wert;
        }

        private object _Werte(List<Token> ausdruck)
        {
            var anweisung = Zerleger.Zerlege("SELECT");
            anweisung.AddRange(ausdruck);
            DataTable tabelle = _Fuehre(_Uebersetzer.UebersetzeTokens(anweisung), false);
            return tabelle == null || tabelle.Rows.Count == 0 ? null : tabelle.Rows[0][0];
        }

        private bool _IstWahr(List<Token> bedingung)
        {
            var ausdruck = Zerleger.Zerlege("CASE WHEN");
            ausdruck.AddRange(bedingung);
            ausdruck.AddRange(Zerleger.Zerlege("THEN 1 ELSE 0 END"));
            return Convert.ToInt32(_Werte(ausdruck)) == 1;
        }

        private void _Deklariere(List<Token> t)
        {
            foreach (List<Token> teil in Uebersetzer.TeileAnKommas(t, 1, t.Count))
            {
                string name = teil[0].Text.ToLowerInvariant();
                int ist = teil.FindIndex(x => x.Ist("="));
                List<Token> typ = teil.Skip(1).Take((ist < 0 ? teil.Count : ist) - 1).Where(x => !x.Ist("AS")).ToList();
                if (typ.Count > 0 && typ[0].Ist("TABLE"))
                {
                    _Verbindung.Tabellenvariablen.Add(name);
                    var erstelle = Zerleger.Zerlege("DROP TABLE IF EXISTS \"" + name + "\"");
                    _Fuehre(erstelle, false);
                    erstelle = Zerleger.Zerlege("CREATE TABLE");
                    erstelle.Add(new Token(TokenArt.Temp, name, true));
                    erstelle.AddRange(typ.Skip(1));
                    _Fuehre(_Uebersetzer.UebersetzeTokens(erstelle), false);
                    continue;
                }
                _Typen[name] = Zerleger.Verbinde(typ).Replace(" ", "");
                _Variablen[name] = ist < 0 ? null : _AlsTyp(name, _Werte(teil.Skip(ist + 1).ToList()));
            }
        }

        private void _Setze(List<Token> t)
        {
            string name = t[1].Text.ToLowerInvariant();
            List<Token> ausdruck = t.Skip(3).ToList();
            if (t[2].Ist("+=")) ausdruck.InsertRange(0, new[] { new Token(TokenArt.Variable, name, true), new Token(TokenArt.Symbol, "+", true) });
            _Variablen[name] = _AlsTyp(name, _Werte(ausdruck));
        }

        private static bool _IstZuweisung(List<Token> t)
        {
            int erstes = 1;
            if (t.Count > 3 && t[1].Ist("TOP")) erstes = t[2].Ist("(") ? Uebersetzer.Schliessend(t, 2) + 1 : 3;
            return t.Count > erstes + 1 && t[erstes].Art == TokenArt.Variable && t[erstes + 1].Ist("=");
        }

        /// <summary>
        /// SELECT @a = x, @b = y FROM ...: each variable takes its value from the last row.
        /// </summary>
        private void _WeiseZu(List<Token> t)
        {
            int from = Uebersetzer.FindeOben(t, "FROM", 1, t.Count);
            int listeEnde = from < 0 ? t.Count : from;
            int start = t.FindIndex(x => x.Art == TokenArt.Variable);
            var namen = new List<string>();
            var anweisung = t.Take(start).ToList();
            foreach (List<Token> teil in Uebersetzer.TeileAnKommas(t, start, listeEnde))
            {
                if (namen.Count > 0) anweisung.Add(new Token(TokenArt.Symbol, ",", false));
                namen.Add(teil[0].Text.ToLowerInvariant());
                anweisung.AddRange(teil.Skip(2));
            }
            anweisung.AddRange(t.Skip(listeEnde));
            DataTable tabelle = _Fuehre(_Uebersetzer.UebersetzeTokens(anweisung), false);
            if (tabelle == null || tabelle.Rows.Count == 0) return;
            DataRow letzte = tabelle.Rows[tabelle.Rows.Count - 1];
            for (int i = 0; i < namen.Count; i++) _Variablen[namen[i]] = _AlsTyp(namen[i], letzte[i]);
        }

        /// <summary>
        /// EXEC dbo.Name @a = x, ... or EXEC dbo.Name x, ...: runs the procedure with its own variables.
        /// </summary>
        private void _RufeAuf(List<Token> t)
        {
            int nameStart = t.Count > 2 && t[1].Art == TokenArt.Variable && t[2].Ist("=") ? 3 : 1;
            int nameEnde = nameStart + 1;
            while (nameEnde + 1 < t.Count && t[nameEnde].Ist(".")) nameEnde += 2;
            string name = Zerleger.Verbinde(t.Skip(nameStart).Take(nameEnde - nameStart)).Replace(" ", "");
            Datenbankfunktion prozedur = Datenbankobjekte.Alle.HoleProzedur(name);
            var werte = new List<KeyValuePair<string, object>>();
            List<List<Token>> argumente = nameEnde < t.Count ? Uebersetzer.TeileAnKommas(t, nameEnde, t.Count) : new List<List<Token>>();
            for (int i = 0; i < argumente.Count; i++)
            {
                List<Token> argument = argumente[i];
                bool benannt = argument.Count > 2 && argument[0].Art == TokenArt.Variable && argument[1].Ist("=");
                string parameter = benannt ? argument[0].Text : prozedur.Parameter[i];
                werte.Add(new KeyValuePair<string, object>(parameter, _Werte(argument.Skip(benannt ? 2 : 0).Where(x => !x.Ist("OUTPUT")).ToList())));
            }
            // The procedure runs with its own variables and nothing is copied back, so an argument
            // marked OUTPUT is not updated, unlike SQL Server.
            var aufruf = new Ausfuehrer(_Verbindung, werte);
            aufruf.FuehreProzedurAus(name);
            Ergebnisse.AddRange(aufruf.Ergebnisse);
            if (aufruf.Betroffen >= 0) Betroffen = Math.Max(Betroffen, 0) + aufruf.Betroffen;
        }

        private object _AlsTyp(string name, object wert)
        {
            string typ;
            if (wert == null || wert is DBNull || !_Typen.TryGetValue(name, out typ)) return wert is DBNull ? null : wert;
            object sqlite = _AlsSqliteWert(wert);
            string basis = typ.Split('(')[0].ToLowerInvariant();
            if (basis.Contains("char") || basis.Contains("text") || basis.Contains("date") || basis.Contains("int") || basis == "bit"
                || basis == "decimal" || basis == "numeric" || basis == "money" || basis == "float")
                return SqlServerFunktionen.Wandle(typ, sqlite, 0);
            return wert;
        }
    }
}
