using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs a list query of a mapper; a derived kind wraps it with statements of its own.
    /// </summary>
    public class DatenMapperListenVerarbeitung<T>
    {
        public IAbfragenAusfuehrer Abfrage { get; set; }

        public Func<ServerParameter, IList<Filterkriterium>, string, ObservableCollection<T>> HoleAlleFuerFilter { get; set; }

        public virtual ObservableCollection<T> Verarbeite(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sql)
        {
            return HoleAlleFuerFilter(serverParameter, filterkriterien, sql);
        }
    }
}
