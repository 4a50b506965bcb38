using System.Collections.Generic;

namespace ElvoNex.Implementationen.Buchungen
{
    public interface IARTStatementErweiterer
    {
        /// <summary>
        /// Puts the fields in place of &lt;&lt;PlatzhalterFeldListe&gt;&gt; and the joins in place of
        /// &lt;&lt;PlatzhalterJoin&gt;&gt;.
        /// </summary>
        string ErweitereStatement(string statement, List<string> joins, List<string> abkuerzungen, List<string> felder);
    }
}
