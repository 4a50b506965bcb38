/*
 * Reads the dbo.grps rows of one client. The select filters on grps_mandant, and each record
 * becomes a Grps marked Geladen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the sizes of the size ranges, dbo.grps.
    /// </summary>
    public class GrpsMapper : DatenMapper<Grps>, IGrpsMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only a select-all is defined, and @Mandant needs a value when it runs.
            _SqlSelectAlle = "SELECT * FROM dbo.grps WHERE grps_mandant = @Mandant";
        }

        public override Grps ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Reads five columns by name, with types byte, string, byte, string, string.
            return new Grps
            {
                grps_mandant = _ErmittleWert<byte>(datensatz, "grps_mandant"),
                grps_gg = _ErmittleWert<string>(datensatz, "grps_gg"),
                grps_pos_ref = _ErmittleWert<byte>(datensatz, "grps_pos_ref"),
                grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                grps_druck = _ErmittleWert<string>(datensatz, "grps_druck"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
