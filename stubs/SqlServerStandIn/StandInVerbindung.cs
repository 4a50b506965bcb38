// Part of the SQL Server stand-in (see StandInFabrik.cs): a session. Its own in-memory SQLite
// database holds the #temp tables of the session; the dbo tables are in the attached file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace ElvoNex.SqlServerStandIn
{
    public class StandInVerbindung : DbConnection
    {
        private HashSet<string> _Textspalten;

        public override string ConnectionString { get; set; }

        public SqliteConnection Sqlite { get; private set; }

        public HashSet<string> Tabellenvariablen { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public override string Database => "dbo";

        public override string DataSource => _Einstellung("Data Source");

        public override string ServerVersion => "SQLite " + Sqlite?.ServerVersion;

        public override ConnectionState State => Sqlite == null ? ConnectionState.Closed : ConnectionState.Open;

        public override void Open()
        {
            // A second Open returns quietly here, where SqlConnection.Open throws
            // InvalidOperationException when the connection is already open.
            if (Sqlite != null) return;
            string datei = _Pfad(_Einstellung("Data Source"));
            Sqlite = new SqliteConnection("Data Source=:memory:");
            Sqlite.Open();
            SqlServerFunktionen.Registriere(Sqlite);
            using (SqliteCommand command = Sqlite.CreateCommand())
            {
                command.CommandText = "ATTACH DATABASE $datei AS dbo";
                command.Parameters.AddWithValue("$datei", datei);
                command.ExecuteNonQuery();
                command.CommandText = "SELECT count(*) FROM dbo.sqlite_master WHERE type = 'table'";
                if ((long)command.ExecuteScalar() == 0) _LegeSchemaAn();
            }
        }

        public override void Close()
        {
            Sqlite?.Dispose();
            Sqlite = null;
        }

        /// <summary>
        /// Does nothing, so Database stays dbo, where SqlConnection.ChangeDatabase switches to the
        /// named database.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
        }

        /// <summary>
        /// Whether a column of a dbo table holds text; T-SQL joins such columns with '+'.
        /// </summary>
        public bool IstTextspalte(string spalte)
        {
            if (_Textspalten == null)
            {
                _Textspalten = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                var tabellen = new List<string>();
                using (SqliteCommand command = Sqlite.CreateCommand())
                {
                    command.CommandText = "SELECT name FROM dbo.sqlite_master WHERE type = 'table'";
                    using (SqliteDataReader reader = command.ExecuteReader())
                        while (reader.Read()) tabellen.Add(reader.GetString(0));
                    foreach (string tabelle in tabellen)
                    {
                        command.CommandText = "SELECT name, type FROM pragma_table_info($tabelle, 'dbo')";
                        command.Parameters.Clear();
                        command.Parameters.AddWithValue("$tabelle", tabelle);
                        using (SqliteDataReader reader = command.ExecuteReader())
                            while (reader.Read())
                                if (reader.GetString(1).ToLowerInvariant().Contains("char") || reader.GetString(1).ToLowerInvariant().Contains("text"))
                                    _Textspalten.Add(reader.GetString(0));
                    }
                }
            }
            return _Textspalten.Contains(spalte);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Transactions are refused with NotSupportedException here, where
            // SqlConnection.BeginTransaction starts one on the server.
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInBefehl { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        private void _LegeSchemaAn()
        {
            string schema = _Einstellung("Schema");
            if (string.IsNullOrEmpty(schema)) return;
            var ausfuehrer = new Ausfuehrer(this, Enumerable.Empty<KeyValuePair<string, object>>());
            ausfuehrer.FuehreBatchAus(File.ReadAllText(_Pfad(schema)));
        }

        private string _Einstellung(string name)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? "" };
            object wert;
            return builder.TryGetValue(name, out wert) ? (string)wert : null;
        }

        private static string _Pfad(string pfad)
        {
            return Path.IsPathRooted(pfad) ? pfad : Path.Combine(AppContext.BaseDirectory, pfad);
        }
    }
}
