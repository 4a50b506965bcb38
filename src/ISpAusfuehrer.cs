using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs a stored procedure of the database with the values of a parameter object and returns
    /// its result.
    /// </summary>
    public interface ISpAusfuehrer<TParameter, TErgebnis>
    {
        void InitialisiereAusfuehrer(IDbZugriff dbZugriff);

        TErgebnis Execute(ServerParameter serverParameter, TParameter parameter);
    }
}
