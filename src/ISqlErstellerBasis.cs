using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Builds the joins a filter needs, to be put in place of &lt;&lt;PlatzhalterJoin&gt;&gt;.
    /// </summary>
    public interface ISqlErstellerBasis
    {
        string PlatzhalterJoin { get; }

        void Erstelle(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);
    }
}
