/*
 * Turns rows of dbo.kabk for the client in @Mandant into Kabk objects: the select statement
 * defined here supplies five columns, and each row read becomes a new Kabk marked Unveraendert.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the receipt heads of the client (dbo.kabk).
    /// </summary>
    public class KabkMapper : DatenMapper<Kabk>, IKabkMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Every column read in ErzeugeDatenObjektAus must be in this list, since the record
            // holds only these five.
            _SqlSelectAlle = "SELECT kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr, kabk_key_kund FROM dbo.kabk WHERE kabk_mandant = @Mandant";
        }

        public override Kabk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Kabk
            {
                kabk_key_fili = _ErmittleWert<int>(datensatz, "kabk_key_fili"),
                kabk_kasse = _ErmittleWert<byte>(datensatz, "kabk_kasse"),
                kabk_key_kast = _ErmittleWert<int>(datensatz, "kabk_key_kast"),
                kabk_bonnr = _ErmittleWert<int>(datensatz, "kabk_bonnr"),
                kabk_key_kund = _ErmittleWert<int>(datensatz, "kabk_key_kund"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
