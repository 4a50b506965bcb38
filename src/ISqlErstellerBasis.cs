using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Builds the join part of a statement from the tables the filter refers to.
    /// </summary>
    public interface ISqlErstellerBasis
    {
        string PlatzhalterJoin { get; }

        void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter);
    }
}
