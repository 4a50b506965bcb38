using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Implementationen.Buchungen
{
    /// <summary>
    /// Adds the columns of the article list to a statement whose tables, named by their
    /// abbreviations, are already joined.
    /// </summary>
    public class ARTStatementErweiterer : IARTStatementErweiterer
    {
        public string ErweitereStatement(string statement, List<string> joins, List<string> abkuerzungen, List<string> felder)
        {
            string feldliste = felder.Any() ? ", " + string.Join(", ", felder) : string.Empty;
            return statement.Replace("<<PlatzhalterFeldListe>>", feldliste).Replace("<<PlatzhalterJoin>>", string.Join(" ", joins));
        }
    }
}
