using System.Data;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Access to one database: the connection of a session, opened on first use and kept open,
    /// so that temporary tables live from one statement to the next.
    /// </summary>
    public interface IDbZugriff
    {
        IDbConnection Verbindung { get; }
    }
}
