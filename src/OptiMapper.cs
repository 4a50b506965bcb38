/*
 * Maps dbo.opti rows of the client in @Mandant to Opti objects marked Geladen; OptiImplementation
 * reads them through this mapper with a filter on opti_option and takes the first match.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the options of the clients, dbo.opti.
    /// </summary>
    public class OptiMapper : DatenMapper<Opti>, IOptiMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // SELECT * fetches every column, of which three are copied into the Opti.
            _SqlSelectAlle = "SELECT * FROM dbo.opti WHERE opti_mandant = @Mandant";
        }

        public override Opti ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Opti
            {
                opti_mandant = _ErmittleWert<byte>(datensatz, "opti_mandant"),
                opti_option = _ErmittleWert<int>(datensatz, "opti_option"),
                opti_wert = _ErmittleWert<string>(datensatz, "opti_wert"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
