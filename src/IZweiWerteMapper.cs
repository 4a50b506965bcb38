using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the rows of a statement that gives the columns Text and Wert.
    /// </summary>
    public interface IZweiWerteMapper
    {
        IList<ZweiWerte> HoleAlleFuer(ServerParameter serverParameter, IDataParameter[] parameter, string sql);
    }
}
