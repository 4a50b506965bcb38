/*
 * Turns SQL text and parameter lists into commands on the connection of an IDbZugriff and runs
 * them as non-query, scalar or reader. Every command goes through _ErstelleCommand, which copies
 * each given parameter onto a provider parameter of that connection. Row values reach objects
 * through LiesWert and WandleWert, which the mappers also use, so NULL handling and type
 * conversion follow one set of rules.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ElvoNex.Backend.Basis;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs statements on the connection of an IDbZugriff. Without Initialisiere it uses the
    /// database of the program's setting (DatenzugriffFabrik), taken on first use.
    /// </summary>
    public class AbfragenAusfuehrer : IAbfragenAusfuehrer
    {
        /// <summary>
        /// Null until set by the constructor or Initialisiere; _ErstelleCommand fills it from
        /// DatenzugriffFabrik when a command is needed.
        /// </summary>
        private IDbZugriff _DbZugriff;

        public AbfragenAusfuehrer()
        {
        }

        public AbfragenAusfuehrer(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
        }

        /// <summary>
        /// Replaces the access for all later commands, including one created lazily before.
        /// </summary>
        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
        }

        public IDataParameter ErzeugeParameter(string name, object wert)
        {
            return new DatenParameter(name, wert);
        }

        /// <summary>
        /// Fixes DbType and Size on the parameter; _ErstelleCommand copies them only when
        /// TypGesetzt is true.
        /// </summary>
        public IDataParameter ErzeugeStringParameter(string name, object wert, DbType typ, int laenge)
        {
            return new DatenParameter(name, wert) { DbType = typ, Size = laenge };
        }

        public IDataParameter[] ErzeugeParameterAus(IDictionary<string, object> parameterliste)
        {
            return parameterliste.Select(p => ErzeugeParameter(p.Key, p.Value)).ToArray();
        }

        public int FuehreStatementAus(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ = CommandType.Text)
        {
            // The command is disposed when the call returns; the result is the affected-row count
            // of ExecuteNonQuery.
            using (IDbCommand command = _ErstelleCommand(sql, parameter, typ))
                return command.ExecuteNonQuery();
        }

        public int FuehreStatementAus(ServerParameter serverParameter, string sql, Dictionary<string, object> parameter, CommandType typ = CommandType.Text)
        {
            return FuehreStatementAus(serverParameter, sql, ErzeugeParameterAus(parameter), typ);
        }

        public object ErmittleWertAusStatement(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ = CommandType.Text)
        {
            using (IDbCommand command = _ErstelleCommand(sql, parameter, typ))
                return command.ExecuteScalar();
        }

        public object ErmittleWertAusStatement(ServerParameter serverParameter, string sql, Dictionary<string, object> parameter, CommandType typ = CommandType.Text)
        {
            return ErmittleWertAusStatement(serverParameter, sql, ErzeugeParameterAus(parameter), typ);
        }

        public IDataReader ErstelleReader(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ)
        {
            // The returned reader stays with the caller, who must dispose it;
            // DatenMapper._FuelleListe does so with a using block.
            using (IDbCommand command = _ErstelleCommand(sql, parameter, typ))
                return command.ExecuteReader();
        }

        /// <summary>
        /// Builds one object per row and sets each property from the column of the same name.
        /// </summary>
        public IEnumerable<T> ErmittleObjektAusStatement<T>(ServerParameter serverParameter, string sql, IDataParameter[] parameter, CommandType typ) where T : new()
        {
            var ergebnis = new List<T>();
            PropertyInfo[] eigenschaften = typeof(T).GetProperties().Where(p => p.CanWrite).ToArray();
            using (IDataReader reader = ErstelleReader(serverParameter, sql, parameter, typ))
            {
                while (reader.Read())
                {
                    var objekt = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // Each column is matched case-insensitively to a writable property;
                        // columns without a property are skipped, and properties without a column
                        // keep the value new T() gave them.
                        PropertyInfo eigenschaft = eigenschaften.FirstOrDefault(p => string.Equals(p.Name, reader.GetName(i), StringComparison.OrdinalIgnoreCase));
                        if (eigenschaft != null) eigenschaft.SetValue(objekt, WandleWert(reader.GetValue(i), eigenschaft.PropertyType));
                    }
                    ergebnis.Add(objekt);
                }
            }
            return ergebnis;
        }

        public T ErmittleWert<T>(IDataRecord datensatz, string spalte)
        {
            return LiesWert<T>(datensatz, spalte);
        }

        /// <summary>
        /// Reads a column by name, case-insensitively. NULL and a column the record does not
        /// have give default(T); other values are converted to T.
        /// </summary>
        public static T LiesWert<T>(IDataRecord datensatz, string spalte)
        {
            // The first column whose name matches wins, so in a row with two columns of the same
            // name the earlier one is read.
            for (int i = 0; i < datensatz.FieldCount; i++)
            {
                if (string.Equals(datensatz.GetName(i), spalte, StringComparison.OrdinalIgnoreCase))
                    return (T)WandleWert(datensatz.GetValue(i), typeof(T));
            }
            return default(T);
        }

        public static object WandleWert(object wert, Type typ)
        {
            // A Nullable target is converted as its underlying type, so int? follows the rules for
            // int.
            Type ziel = Nullable.GetUnderlyingType(typ) ?? typ;
            if (wert == null || wert is DBNull)
                return typ.IsValueType && Nullable.GetUnderlyingType(typ) == null ? Activator.CreateInstance(typ) : null;
            if (ziel.IsInstanceOfType(wert)) return wert;
            if (ziel == typeof(string)) return Convert.ToString(wert, CultureInfo.InvariantCulture);
            if (ziel == typeof(bool))
                return wert is string text ? text == "1" || string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) : Convert.ToDecimal(wert) != 0;
            // A number maps to the enum member with that value, e.g. 2 gives the value 2 whether
            // or not a member defines it.
            if (ziel.IsEnum) return Enum.ToObject(ziel, Convert.ToInt64(wert, CultureInfo.InvariantCulture));
            if (ziel == typeof(DateTime) && wert is string datum) return DateTime.Parse(datum, CultureInfo.InvariantCulture);
            // A byte array must hold 16 bytes for the Guid constructor; any other value is parsed
            // from its text.
            if (ziel == typeof(Guid)) return wert is byte[] bytes ? new Guid(bytes) : Guid.Parse(wert.ToString());
            // Everything else uses Convert.ChangeType, so a decimal 3 becomes int 3 and a long 300
            // for byte throws OverflowException.
            return Convert.ChangeType(wert, ziel, CultureInfo.InvariantCulture);
        }

        private IDbCommand _ErstelleCommand(string sql, IDataParameter[] parameter, CommandType typ)
        {
            // Without an access set, the first command creates the default one here and every
            // later command reuses it.
            if (_DbZugriff == null) _DbZugriff = DatenzugriffFabrik.Erzeuge<IDbZugriff>();

            IDbCommand command = _DbZugriff.Verbindung.CreateCommand();
            command.CommandText = sql;
            command.CommandType = typ;
            foreach (IDataParameter quelle in parameter ?? new IDataParameter[0])
            {
                IDbDataParameter ziel = command.CreateParameter();
                ziel.ParameterName = quelle.ParameterName;
                // A null value is sent as DBNull.Value, which the provider writes as SQL NULL; a
                // null parameter array adds no parameters at all.
                ziel.Value = quelle.Value ?? DBNull.Value;
                var datenParameter = quelle as DatenParameter;
                // Other parameters leave DbType and Size to the provider.
                if (datenParameter != null && datenParameter.TypGesetzt)
                {
                    ziel.DbType = datenParameter.DbType;
                    ziel.Size = datenParameter.Size;
                }
                command.Parameters.Add(ziel);
            }
            return command;
        }
    }
}
