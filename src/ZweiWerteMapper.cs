/*
 * HoleAlleFuer hands a caller's SQL text, parameters and ServerParameter to the inherited
 * _FuehreSqlStatementAus; ErzeugeDatenObjektAus reads the string column Text and the int column
 * Wert of a row into a ZweiWerte.
 */
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the rows of a statement that gives the columns Text and Wert.
    /// </summary>
    public class ZweiWerteMapper : DatenMapper<ZweiWerte>, IZweiWerteMapper
    {
        public IList<ZweiWerte> HoleAlleFuer(ServerParameter serverParameter, IDataParameter[] parameter, string sql)
        {
            return _FuehreSqlStatementAus(serverParameter, parameter, sql);
        }

        public override ZweiWerte ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new ZweiWerte
            {
                Text = _ErmittleWert<string>(datensatz, "Text"),
                Wert = _ErmittleWert<int>(datensatz, "Wert")
            };
        }

        /// <summary>
        /// Left empty: this mapper sets no statement of its own.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
        }
    }
}
