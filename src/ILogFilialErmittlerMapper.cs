#region

using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Interface für die konkreten Klassen die für den den LogFiliale-Zugriff verantwortlich sind.
    /// </summary>
    public interface ILogFilialErmittlerMapper: IDatenMapper<LogFiliale>
    {
        /// <summary>
        /// Returns the branches as LogFiliale records for the given server context.
        /// </summary>
        IList<LogFiliale> HoleFilialen(ServerParameter serverParameter);
    }
}
