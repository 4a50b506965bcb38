// Part of the SQL Server stand-in (see StandInFabrik.cs): a T-SQL batch split into statements,
// with the control flow (IF ... ELSE, BEGIN ... END, WHILE, BEGIN TRY ... END CATCH) of T-SQL.
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.SqlServerStandIn
{
    public abstract class Anweisung
    {
    }

    public class EinfacheAnweisung : Anweisung
    {
        public List<Token> Tokens { get; set; }
    }

    public class Block : Anweisung
    {
        public List<Anweisung> Anweisungen { get; set; }
    }

    public class Wenn : Anweisung
    {
        public List<Token> Bedingung { get; set; }
        public Anweisung Dann { get; set; }
        public Anweisung Sonst { get; set; }
    }

    public class Solange : Anweisung
    {
        public List<Token> Bedingung { get; set; }
        public Anweisung Rumpf { get; set; }
    }

    public class Versuch : Anweisung
    {
        public Block Rumpf { get; set; }
        public Block Fang { get; set; }
    }

    /// <summary>
    /// Splits a batch into statements. T-SQL needs no semicolon between statements, so a
    /// statement ends where a keyword at bracket depth 0 starts the next one.
    /// </summary>
    public class Zerteiler
    {
        private static readonly HashSet<string> _Anfaenge = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "MERGE", "SET", "DECLARE", "IF", "WHILE", "BEGIN", "END", "ELSE",
            "DROP", "CREATE", "ALTER", "TRUNCATE", "EXEC", "EXECUTE", "PRINT", "RETURN", "OPEN", "CLOSE", "COMMIT",
            "ROLLBACK", "RAISERROR", "THROW", "BREAK", "CONTINUE", "WITH"
        };

        private readonly List<Token> _Tokens;
        private int _Position;

        public Zerteiler(List<Token> tokens)
        {
            _Tokens = tokens;
        }

        public List<Anweisung> ZerteileAlle()
        {
            var anweisungen = new List<Anweisung>();
            while (true)
            {
                Anweisung anweisung = _LiesAnweisung();
                if (anweisung == null)
                {
                    // A stray END or ELSE at the top level is skipped one token at a time, unlike
                    // SQL Server, which rejects the batch with a syntax error.
                    if (_Position >= _Tokens.Count) return anweisungen;
                    _Position++;
                    continue;
                }
                anweisungen.Add(anweisung);
            }
        }

        private Token _Aktuell(int abstand = 0)
        {
            int i = _Position + abstand;
            return i < _Tokens.Count ? _Tokens[i] : null;
        }

        private bool _Ist(int abstand, string wort)
        {
            Token token = _Aktuell(abstand);
            return token != null && token.Ist(wort);
        }

        private void _UeberspringeSemikolons()
        {
            while (_Ist(0, ";")) _Position++;
        }

        private Anweisung _LiesAnweisung()
        {
            _UeberspringeSemikolons();
            Token token = _Aktuell();
            if (token == null || token.Ist("END") || token.Ist("ELSE")) return null;

            if (token.Ist("IF"))
            {
                _Position++;
                var wenn = new Wenn { Bedingung = _LiesBedingung() };
                wenn.Dann = _LiesAnweisung();
                _UeberspringeSemikolons();
                if (_Ist(0, "ELSE"))
                {
                    _Position++;
                    wenn.Sonst = _LiesAnweisung();
                }
                return wenn;
            }
            if (token.Ist("WHILE"))
            {
                _Position++;
                var solange = new Solange { Bedingung = _LiesBedingung() };
                solange.Rumpf = _LiesAnweisung();
                return solange;
            }
            if (token.Ist("BEGIN") && (_Ist(1, "TRY")))
            {
                _Position += 2;
                var versuch = new Versuch { Rumpf = _LiesBlockBis("TRY") };
                // A TRY block with no BEGIN CATCH after it is kept with Fang left null, unlike SQL
                // Server, which requires a CATCH block right after END TRY.
                if (_Ist(0, "BEGIN") && _Ist(1, "CATCH"))
                {
                    _Position += 2;
                    versuch.Fang = _LiesBlockBis("CATCH");
                }
                return versuch;
            }
            if (token.Ist("BEGIN") && !_Ist(1, "TRAN") && !_Ist(1, "TRANSACTION"))
            {
                _Position++;
                return _LiesBlockBis(null);
            }
            return new EinfacheAnweisung { Tokens = _LiesEinfacheAnweisung() };
        }

        private Block _LiesBlockBis(string zusatz)
        {
            var block = new Block { Anweisungen = new List<Anweisung>() };
            while (true)
            {
                _UeberspringeSemikolons();
                // Running out of tokens before END closes the block as read so far, where SQL
                // Server reports incorrect syntax.
                if (_Aktuell() == null) return block;
                if (_Ist(0, "END"))
                {
                    _Position++;
                    if (zusatz != null && _Ist(0, zusatz)) _Position++;
                    return block;
                }
                Anweisung anweisung = _LiesAnweisung();
                if (anweisung == null) _Position++;
                else block.Anweisungen.Add(anweisung);
            }
        }

        private List<Token> _LiesBedingung()
        {
            var bedingung = new List<Token>();
            int tiefe = 0;
            while (_Aktuell() != null)
            {
                Token token = _Aktuell();
                if (tiefe == 0 && token.Art == TokenArt.Wort && _Anfaenge.Contains(token.Text) && !(token.Ist("WITH") && _Ist(1, "(")))
                    break;
                if (token.Ist("(")) tiefe++;
                if (token.Ist(")")) tiefe--;
                bedingung.Add(token);
                _Position++;
            }
            return bedingung;
        }

        private List<Token> _LiesEinfacheAnweisung()
        {
            Token erstes = _Aktuell();
            var tokens = new List<Token> { erstes };
            _Position++;
            int tiefe = 0, caseTiefe = 0;
            bool hauptteilGesehen = false, setGesehen = false;
            Token vorher = erstes;

            while (_Aktuell() != null)
            {
                Token token = _Aktuell();
                if (token.Ist(";") && tiefe == 0) break;
                if (token.Ist("(")) tiefe++;
                else if (token.Ist(")")) tiefe--;
                else if (token.Ist("CASE")) caseTiefe++;
                else if (token.Ist("END") && caseTiefe > 0) caseTiefe--;
                else if (token.Ist("VALUES") && tiefe == 0) hauptteilGesehen = true;
                else if (tiefe == 0 && caseTiefe == 0 && token.Art == TokenArt.Wort && _Anfaenge.Contains(token.Text)
                         && !_GehoertDazu(erstes, vorher, token, ref hauptteilGesehen, ref setGesehen))
                    break;

                tokens.Add(token);
                vorher = token;
                _Position++;
            }
            return tokens;
        }

        private bool _GehoertDazu(Token erstes, Token vorher, Token token, ref bool hauptteilGesehen, ref bool setGesehen)
        {
            if (token.Ist("WITH")) return _Ist(1, "(");
            if (token.Ist("IF")) return erstes.Ist("DROP") && _Ist(1, "EXISTS");
            if (token.Ist("SELECT"))
            {
                if (vorher.Ist("UNION") || vorher.Ist("ALL") || vorher.Ist("EXCEPT") || vorher.Ist("INTERSECT")) return true;
                if ((erstes.Ist("INSERT") || erstes.Ist("WITH")) && !hauptteilGesehen) return hauptteilGesehen = true;
                return false;
            }
            if (token.Ist("INSERT") || token.Ist("UPDATE") || token.Ist("DELETE"))
            {
                if (erstes.Ist("MERGE")) return true;
                if (erstes.Ist("WITH") && !hauptteilGesehen) return hauptteilGesehen = true;
                return false;
            }
            if (token.Ist("EXEC") || token.Ist("EXECUTE"))
                return erstes.Ist("INSERT") && !hauptteilGesehen && (hauptteilGesehen = true);
            if (token.Ist("SET"))
                return (erstes.Ist("UPDATE") || erstes.Ist("MERGE")) && !setGesehen && (setGesehen = true);
            return false;
        }
    }
}
