/*
 * Opens the database connection from a configured connection string. The constructor picks the
 * provider factory once, and Verbindung opens one connection on its first read and returns that
 * same object on every later read. When a provider is not yet in the process-wide
 * DbProviderFactories table, the lookup registers it there, so later instances find it directly.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Opens the database named by the connection string "ElvoNex" in the program's .config file.
    /// Its providerName chooses the ADO.NET provider: Microsoft.Data.SqlClient when empty, else a
    /// registered invariant name or the assembly-qualified name of a DbProviderFactory.
    /// </summary>
    public class DbZugriff : IDbZugriff
    {
        public const string Verbindungsname = "ElvoNex";
        public const string StandardProvider = "Microsoft.Data.SqlClient";

        private readonly DbProviderFactory _Fabrik;
        private readonly string _Verbindungszeichenfolge;
        private DbConnection _Verbindung;

        public DbZugriff() : this(ConfigurationManager.ConnectionStrings[Verbindungsname])
        {
        }

        public DbZugriff(ConnectionStringSettings einstellung)
        {
            // If the connection string is missing, construction fails at once, before any provider
            // is looked up.
            if (einstellung == null)
                throw new ConfigurationErrorsException("connectionStrings: '" + Verbindungsname + "' fehlt.");
            _Fabrik = _ErmittleFabrik(string.IsNullOrEmpty(einstellung.ProviderName) ? StandardProvider : einstellung.ProviderName);
            _Verbindungszeichenfolge = einstellung.ConnectionString;
        }

        public IDbConnection Verbindung
        {
            get
            {
                // The connection is stored only after Open succeeds, so a failed open leaves the
                // field null and the next read tries again.
                if (_Verbindung == null)
                {
                    DbConnection verbindung = _Fabrik.CreateConnection();
                    verbindung.ConnectionString = _Verbindungszeichenfolge;
                    verbindung.Open();
                    _Verbindung = verbindung;
                }
                return _Verbindung;
            }
        }

        private static DbProviderFactory _ErmittleFabrik(string provider)
        {
            DbProviderFactory fabrik;
            // A factory that is already registered, for example by an earlier DbZugriff, is used
            // as it is.
            if (DbProviderFactories.TryGetFactory(provider, out fabrik)) return fabrik;

            // Any name other than the standard one is registered as the assembly-qualified type
            // name of a factory, and GetFactory then loads that type.
            if (provider == StandardProvider) DbProviderFactories.RegisterFactory(provider, SqlClientFactory.Instance);
            else DbProviderFactories.RegisterFactory(provider, provider);
            return DbProviderFactories.GetFactory(provider);
        }
    }
}
