using System.Data;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// A statement parameter independent of the provider; AbfragenAusfuehrer copies it into the
    /// command of the connection. A null value is sent as DBNull.
    /// </summary>
    public class DatenParameter : IDbDataParameter
    {
        private DbType _DbType;

        public DatenParameter(string name, object wert)
        {
            ParameterName = name;
            Value = wert;
            Direction = ParameterDirection.Input;
            SourceVersion = DataRowVersion.Current;
        }

        /// <summary>
        /// True when the type was set; otherwise the provider takes it from the value.
        /// </summary>
        public bool TypGesetzt { get; private set; }

        public DbType DbType
        {
            get { return _DbType; }
            set { _DbType = value; TypGesetzt = true; }
        }

        public ParameterDirection Direction { get; set; }
        public bool IsNullable { get { return true; } }
        public string ParameterName { get; set; }
        public string SourceColumn { get; set; }
        public DataRowVersion SourceVersion { get; set; }
        public object Value { get; set; }
        public byte Precision { get; set; }
        public byte Scale { get; set; }
        public int Size { get; set; }
    }
}
