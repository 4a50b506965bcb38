// SQL Server stand-in: SQL Server, the host database of the data-access layer, does not run on
// these machines. This small ADO.NET provider takes its place. It keeps the dbo tables in a SQLite
// file (attached as "dbo"), creates them from the T-SQL schema file on first use, and rewrites
// each T-SQL batch into SQLite before it runs it (Ausfuehrer, Uebersetzer). The program chooses
// it through the providerName of its connection string:
//   providerName="ElvoNex.SqlServerStandIn.StandInFabrik, SqlServerStandIn"
//   connectionString="Data Source=elvonex.db;Schema=schema.sql"
using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class StandInFabrik : DbProviderFactory
    {
        public static readonly StandInFabrik Instance = new StandInFabrik();

        public override DbConnection CreateConnection()
        {
            return new StandInVerbindung();
        }

        public override DbCommand CreateCommand()
        {
            return new StandInBefehl();
        }

        public override DbParameter CreateParameter()
        {
            return new SqliteParameter();
        }
    }
}
