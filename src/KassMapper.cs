/*
 * Turns rows of dbo.kass for the client in @Mandant into Kass objects; only the short-list
 * statement is defined here, and each row becomes a Kass marked Unveraendert.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the tills of the client's branches (dbo.kass) as a short list.
    /// </summary>
    public class KassMapper : DatenMapper<Kass>, IKassMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The three columns named here are exactly the ones ErzeugeDatenObjektAus reads, so
            // both must change together.
            _SqlSelectKurzliste = "SELECT kass_key_fili, kass_kasse, kass_bez FROM dbo.kass WHERE kass_mandant = @Mandant";
        }

        public override Kass ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Kass
            {
                kass_key_fili = _ErmittleWert<int>(datensatz, "kass_key_fili"),
                kass_kasse = _ErmittleWert<byte>(datensatz, "kass_kasse"),
                kass_bez = _ErmittleWert<string>(datensatz, "kass_bez"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
