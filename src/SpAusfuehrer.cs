/*
 * Runs a stored procedure through an IAbfragenAusfuehrer and reports the outcome as a
 * FehlerObjekt. InitialisiereAusfuehrer hands the database access to that executor, which
 * _FuehreProzedurAus then uses.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Base of the procedure executors: a procedure that fails gives a booking error instead of an
    /// exception.
    /// </summary>
    public abstract class SpAusfuehrer
    {
        protected readonly IAbfragenAusfuehrer _Abfrage = new AbfragenAusfuehrer();

        public void InitialisiereAusfuehrer(IDbZugriff dbZugriff)
        {
            _Abfrage.Initialisiere(dbZugriff);
        }

        protected FehlerObjekt _FuehreProzedurAus(ServerParameter serverParameter, string prozedur, params IDataParameter[] parameter)
        {
            try
            {
                _Abfrage.FuehreStatementAus(serverParameter, prozedur, parameter, CommandType.StoredProcedure);
                return new FehlerObjekt();
            }
            catch (Exception e)
            {
                // A null serverParameter is logged with an empty user id instead of failing.
                LogSchreiber.SchreibeException(e, serverParameter == null ? string.Empty : serverParameter.UserId, "Datenzugriff");
                // The text names the procedure followed by the exception message, for example
                // Fehler in p: message.
                return new FehlerObjekt(string.Format("Fehler in {0}: {1}", prozedur, e.Message));
            }
        }
    }
}
