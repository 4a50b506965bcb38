/*
 * Severity of a log entry; Fehler, FEHLER and Error are one value.
 */
namespace ElvoNex
{
    public enum LogLevel
    {
        Info = 0,
        Fehler,
        FEHLER = Fehler,
        Error = Fehler,
        Sehr_Schwerwiegend
    }
}
