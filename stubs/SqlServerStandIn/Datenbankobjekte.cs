// Part of the SQL Server stand-in (see StandInFabrik.cs): the functions and procedures that
// belong to the database. Each is a plain T-SQL version over the tables, one file in
// Datenbankobjekte/ (embedded), written as
//   CREATE FUNCTION dbo.Name (@a type, ...) RETURNS type AS BEGIN RETURN expression END
//   CREATE FUNCTION dbo.Name (@a type, ...) RETURNS TABLE AS RETURN (SELECT ...)
//   CREATE PROCEDURE dbo.Name @a type, ... AS batch
// A function call is put in place of its text; a procedure runs as a batch of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace ElvoNex.SqlServerStandIn
{
    public class Datenbankfunktion
    {
        public List<string> Parameter { get; set; }
        public List<Token> Rumpf { get; set; }

        /// <summary>
        /// The RETURNS type of a scalar function.
        /// </summary>
        public string Typ { get; set; }
    }

    public class Datenbankobjekte
    {
        public static readonly Datenbankobjekte Alle = _Lade();

        private readonly Dictionary<string, Datenbankfunktion> _Funktionen = new Dictionary<string, Datenbankfunktion>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Datenbankfunktion> _Prozeduren = new Dictionary<string, Datenbankfunktion>(StringComparer.OrdinalIgnoreCase);

        public Datenbankfunktion HoleFunktion(string name)
        {
            Datenbankfunktion funktion;
            return _Funktionen.TryGetValue(name, out funktion) ? funktion : null;
        }

        public Datenbankfunktion HoleProzedur(string name)
        {
            Datenbankfunktion prozedur;
            name = name.Replace("[", "").Replace("]", "");
            if (name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) name = name.Substring(4);
            if (!_Prozeduren.TryGetValue(name, out prozedur)) throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
            return prozedur;
        }

        private static Datenbankobjekte _Lade()
        {
            var objekte = new Datenbankobjekte();
            Assembly assembly = typeof(Datenbankobjekte).Assembly;
            foreach (string ressource in assembly.GetManifestResourceNames().Where(x => x.EndsWith(".sql")))
            {
                using (var leser = new StreamReader(assembly.GetManifestResourceStream(ressource)))
                    objekte._Lies(Zerleger.Zerlege(leser.ReadToEnd()));
            }
            return objekte;
        }

        private void _Lies(List<Token> t)
        {
            // CREATE FUNCTION|PROCEDURE dbo . Name
            bool funktion = t[1].Ist("FUNCTION");
            string name = t[4].Text.Trim('[', ']');
            int als = Uebersetzer.FindeOben(t, "AS", 5, t.Count);
            var parameter = t.Take(als).Where(x => x.Art == TokenArt.Variable).Select(x => x.Text).ToList();
            List<Token> rumpf = t.Skip(als + 1).ToList();
            if (!funktion)
            {
                _Prozeduren[name] = new Datenbankfunktion { Parameter = parameter, Rumpf = rumpf };
                return;
            }
            // The part after RETURN, without BEGIN ... END around it.
            int zurueck = rumpf.FindIndex(x => x.Ist("RETURN"));
            rumpf = rumpf.Skip(zurueck + 1).ToList();
            if (t.Take(als).Any(x => x.Ist("TABLE")) == false && rumpf.Count > 0 && rumpf[rumpf.Count - 1].Ist("END"))
                rumpf.RemoveAt(rumpf.Count - 1);
            int typ = t.FindIndex(x => x.Ist("RETURNS"));
            _Funktionen[name] = new Datenbankfunktion { Parameter = parameter, Rumpf = rumpf, Typ = typ > 0 ? t[typ + 1].Text : null };
        }
    }
}
