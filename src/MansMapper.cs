/*
 * Maps the dbo.mans rows of the client in @Mandant to Mans objects marked Geladen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the company data of the clients, dbo.mans.
    /// </summary>
    public class MansMapper : DatenMapper<Mans>, IMansMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // All columns are selected; only mans_mandant, mans_key_mans and mans_brief_firmenlogo
            // are copied into the Mans, and the rest are dropped.
            _SqlSelectAlle = "SELECT * FROM dbo.mans WHERE mans_mandant = @Mandant";
        }

        public override Mans ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Mans
            {
                mans_mandant = _ErmittleWert<byte>(datensatz, "mans_mandant"),
                mans_key_mans = _ErmittleWert<int>(datensatz, "mans_key_mans"),
                mans_brief_firmenlogo = _ErmittleWert<string>(datensatz, "mans_brief_firmenlogo"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
