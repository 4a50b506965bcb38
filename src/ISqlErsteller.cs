using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Builds field list and joins of a list statement from the chosen result columns (Ferg) and
    /// the filter.
    /// </summary>
    public interface ISqlErsteller : ISqlErstellerBasis
    {
        string PlatzhalterFeldListe { get; }

        string PlatzhalterOrderBy { get; }

        void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter, IList<Ferg> ergebnisSpalten, ArtikellistenDefinitionen listenDefinitionen);

        /// <summary>
        /// Puts the statement between opening and closing the symmetric key when the database is
        /// encrypted; otherwise returns it unchanged.
        /// </summary>
        string ErgaenzeStatementWennVerschluesselteDb(string sql);
    }
}
