/*
 * Maps the dbo.mand rows whose mand_mandant equals @Mandant to Mand objects marked Geladen,
 * keeping the number and the name.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the clients, dbo.mand.
    /// </summary>
    public class MandMapper : DatenMapper<Mand>, IMandMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The condition on mand_mandant limits the result to the client passed in @Mandant for
            // this call.
            _SqlSelectAlle = "SELECT * FROM dbo.mand WHERE mand_mandant = @Mandant";
        }

        public override Mand ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Mand
            {
                mand_mandant = _ErmittleWert<byte>(datensatz, "mand_mandant"),
                mand_name = _ErmittleWert<string>(datensatz, "mand_name"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
