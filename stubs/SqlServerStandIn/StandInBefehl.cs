// Part of the SQL Server stand-in (see StandInFabrik.cs): a command. Text runs as a T-SQL batch,
// StoredProcedure runs the procedure of that name from Datenbankobjekte/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace ElvoNex.SqlServerStandIn
{
    public class StandInBefehl : DbCommand
    {
        private readonly StandInParameterliste _Parameter = new StandInParameterliste();

        public override string CommandText { get; set; }
        /// <summary>
        /// Never read, so no batch times out here, where SqlCommand starts at 30 seconds and raises
        /// a timeout after that.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => _Parameter;
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Does nothing, so a running batch goes on, where SqlCommand.Cancel asks the server to
        /// stop it.
        /// </summary>
        public override void Cancel()
        {
        }

        public override int ExecuteNonQuery()
        {
            return _FuehreAus().Betroffen;
        }

        public override object ExecuteScalar()
        {
            DataTable tabelle = _FuehreAus().Ergebnisse.FirstOrDefault();
            return tabelle == null || tabelle.Rows.Count == 0 || tabelle.Columns.Count == 0 ? null : tabelle.Rows[0][0];
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            // Gives SqliteParameter where SqlClient gives SqlParameter, so SqlDbType and other SQL
            // Server settings are not there.
            return new SqliteParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            Ausfuehrer ausfuehrer = _FuehreAus();
            List<DataTable> ergebnisse = ausfuehrer.Ergebnisse.Count > 0 ? ausfuehrer.Ergebnisse : new List<DataTable> { new DataTable() };
            return new DataTableReader(ergebnisse.ToArray());
        }

        private Ausfuehrer _FuehreAus()
        {
            var verbindung = (StandInVerbindung)Connection;
            if (verbindung.State != ConnectionState.Open) throw new InvalidOperationException("The connection is closed.");
            var ausfuehrer = new Ausfuehrer(verbindung, _Parameter.Liste.Select(p => new KeyValuePair<string, object>(p.ParameterName, p.Value)));
            if (CommandType == CommandType.StoredProcedure) ausfuehrer.FuehreProzedurAus(CommandText);
            else ausfuehrer.FuehreBatchAus(CommandText);
            return ausfuehrer;
        }
    }

    public class StandInParameterliste : DbParameterCollection
    {
        public List<DbParameter> Liste { get; } = new List<DbParameter>();

        public override int Count => Liste.Count;
        public override object SyncRoot => Liste;

        public override int Add(object value) { Liste.Add((DbParameter)value); return Liste.Count - 1; }
        public override void AddRange(Array values) { foreach (object wert in values) Add(wert); }
        public override void Clear() => Liste.Clear();
        public override bool Contains(object value) => Liste.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)Liste).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => Liste.GetEnumerator();
        public override int IndexOf(object value) => Liste.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName) => Liste.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => Liste.Insert(index, (DbParameter)value);
        public override void Remove(object value) => Liste.Remove((DbParameter)value);
        public override void RemoveAt(int index) => Liste.RemoveAt(index);
        public override void RemoveAt(string parameterName) => Liste.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => Liste[index];
        protected override DbParameter GetParameter(string parameterName) => Liste[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => Liste[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => Liste[IndexOf(parameterName)] = value;
    }
}
