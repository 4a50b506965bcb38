/*
 * Wraps the base list processing in two text statements: SqlKeyOpen runs before the query and
 * SqlKeyClose in a finally block, so the close also runs when the query or reading throws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Backend.Basis
{
    /// <summary>
    /// Runs a list query of an encrypted variant with the symmetric key open.
    /// </summary>
    public class DatenEncMapperListenVerarbeitung<T> : DatenMapperListenVerarbeitung<T>
    {
        public string SqlKeyOpen { get; set; }

        public string SqlKeyClose { get; set; }

        public override ObservableCollection<T> Verarbeite(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sql)
        {
            // The open runs outside the try, so if it throws, neither the query nor the close
            // runs.
            Abfrage.FuehreStatementAus(serverParameter, SqlKeyOpen, new IDataParameter[0], CommandType.Text);
            try
            {
                return base.Verarbeite(serverParameter, filterkriterien, sql);
            }
            finally
            {
                Abfrage.FuehreStatementAus(serverParameter, SqlKeyClose, new IDataParameter[0], CommandType.Text);
            }
        }
    }
}
