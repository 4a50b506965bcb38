/*
 * Formats each log entry as one trace line; both helpers log at Fehler level through
 * SchreibeLogEintrag.
 */
using System;
using System.Diagnostics;
using ElvoNex;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Writes log entries to the trace listeners of the program.
    /// </summary>
    public static class LogSchreiber
    {
        public static void SchreibeLogEintrag(LogLevel level, string text, string userId, string quelle, Exception exception = null)
        {
            // The line reads sortable timestamp, level, user, source, text, exception;
            // string.Format leaves a null userId or exception as an empty slot.
            Trace.WriteLine(string.Format("{0:s} {1} [{2}] {3}: {4} {5}", DateTime.Now, level, userId, quelle, text, exception));
        }

        public static void SchreibeException(Exception exception, string userId, string modul)
        {
            // The exception must not be null, since its Message is read here.
            SchreibeLogEintrag(LogLevel.Fehler, exception.Message, userId, modul, exception);
        }

        public static FehlerObjekt SchreibeLogEintragUndGebeFehlerObjektZurueck(ServerParameter serverParameter, FehlerObjekt fehler)
        {
            // A null serverParameter logs without a user id instead of throwing, and the passed
            // fehler is returned unchanged.
            SchreibeLogEintrag(LogLevel.Fehler, fehler.ToString(), serverParameter == null ? null : serverParameter.UserId, "Datenzugriff", null);
            return fehler;
        }
    }
}
