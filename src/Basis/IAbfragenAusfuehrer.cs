/*
 * Declares the statement runner that a mapper holds as Abfragen. Initialisiere binds it to one
 * IDbZugriff. It then builds parameters and runs statements that return an int, a single value, a
 * data reader or objects of a given type.
 */
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs statements on the connection of an IDbZugriff.
    /// </summary>
    public interface IAbfragenAusfuehrer
    {
        void Initialisiere(IDbZugriff dbZugriff);

        IDataParameter ErzeugeParameter(string name, object wert);
        IDataParameter ErzeugeStringParameter(string name, object wert, DbType typ, int laenge);
        IDataParameter[] ErzeugeParameterAus(IDictionary<string, object> parameterliste);

        /// <summary>
        /// In the overloads that declare a default, typ is CommandType.Text, so a stored procedure
        /// must be requested by passing CommandType.StoredProcedure.
        /// </summary>
        int FuehreStatementAus(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ = CommandType.Text);
        int FuehreStatementAus(ServerParameter serverParameter, string sql, Dictionary<string, object> parameter, CommandType typ = CommandType.Text);

        object ErmittleWertAusStatement(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ = CommandType.Text);
        object ErmittleWertAusStatement(ServerParameter serverParameter, string sql, Dictionary<string, object> parameter, CommandType typ = CommandType.Text);

        /// <summary>
        /// This overload has no default for typ, so every caller must state the command type.
        /// </summary>
        IDataReader ErstelleReader(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ);

        /// <summary>
        /// The new() constraint requires T to have a public parameterless constructor.
        /// </summary>
        IEnumerable<T> ErmittleObjektAusStatement<T>(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ) where T : new();

        T ErmittleWert<T>(IDataRecord datensatz, string spalte);
    }
}
