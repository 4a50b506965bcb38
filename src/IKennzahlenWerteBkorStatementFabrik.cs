/*
 * Maps a BkorWerte value to a statement, which is returned as a string.
 */
#region

using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKennzahlenWerteBkorStatementFabrik
    {
        string ErmittelStatement(BkorWerte bkorwert);
    }
}
