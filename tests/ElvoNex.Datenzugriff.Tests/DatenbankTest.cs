/*
 * Gives database tests a common base: the constructor deletes the database file named by the Data
 * Source of the "ElvoNex" connection string, then gets a data access object from
 * DatenzugriffFabrik. Sql and Wert run parameterized T-SQL on that object's connection. Parallel
 * test runs are switched off for the assembly, because every test deletes and uses the same file.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using ElvoNex.Backend.Basis;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvoNex.Datenzugriff.Tests
{
    /// <summary>
    /// Base of the tests: each test starts on a new stand-in database with db/schema.sql, the one
    /// the setting "ElvoNex" of App.config names.
    /// </summary>
    public abstract class DatenbankTest
    {
        protected readonly ServerParameter Server = new ServerParameter { Mandant = 1, Editor = 7, UserId = "test", Sprache = "de" };
        protected readonly IDbZugriff Db;

        protected DatenbankTest()
        {
            var einstellung = new DbConnectionStringBuilder { ConnectionString = ConfigurationManager.ConnectionStrings["ElvoNex"].ConnectionString };
            // A relative Data Source is resolved against the test output folder, and File.Delete
            // raises no error when the file does not exist.
            File.Delete(Path.Combine(AppContext.BaseDirectory, (string)einstellung["Data Source"]));
            Db = DatenzugriffFabrik.Erzeuge<IDbZugriff>();
        }

        /// <summary>
        /// Runs T-SQL with @p0, @p1, ... for the values.
        /// </summary>
        protected void Sql(string sql, params object[] werte)
        {
            using (IDbCommand command = _Befehl(sql, werte)) command.ExecuteNonQuery();
        }

        protected object Wert(string sql, params object[] werte)
        {
            using (IDbCommand command = _Befehl(sql, werte)) return command.ExecuteScalar();
        }

        private IDbCommand _Befehl(string sql, object[] werte)
        {
            IDbCommand command = Db.Verbindung.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < werte.Length; i++)
            {
                IDbDataParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = werte[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }
}
