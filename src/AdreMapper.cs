/*
 * Gives the DatenMapper base a client-wide select for dbo.adre and turns rows into Adre objects
 * marked ElementStatus.Geladen. No insert, update or delete statement and no parameter builder is
 * set here, so reading is what this mapper defines.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads addresses of dbo.adre, mostly from rows other mappers join with their owner.
    /// </summary>
    public class AdreMapper : DatenMapper<Adre>, IAdreMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.adre WHERE adre_mandant = @Mandant";
        }

        /// <summary>
        /// Every value is looked up by column name, so a joined row works as long as it carries the
        /// adre_ columns; columns it lacks become null or 0.
        /// </summary>
        public override Adre ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Adre
            {
                adre_mandant = _ErmittleWert<byte>(datensatz, "adre_mandant"),
                adre_key_adre = _ErmittleWert<int>(datensatz, "adre_key_adre"),
                adre_typ = _ErmittleWert<byte>(datensatz, "adre_typ"),
                adre_ansart = _ErmittleWert<short>(datensatz, "adre_ansart"),
                adre_kategorie = _ErmittleWert<byte>(datensatz, "adre_kategorie"),
                adre_name1 = _ErmittleWert<string>(datensatz, "adre_name1"),
                adre_name2 = _ErmittleWert<string>(datensatz, "adre_name2"),
                adre_firma = _ErmittleWert<string>(datensatz, "adre_firma"),
                adre_firma2 = _ErmittleWert<string>(datensatz, "adre_firma2"),
                adre_strasse = _ErmittleWert<string>(datensatz, "adre_strasse"),
                adre_plz = _ErmittleWert<string>(datensatz, "adre_plz"),
                adre_ort = _ErmittleWert<string>(datensatz, "adre_ort"),
                adre_land = _ErmittleWert<string>(datensatz, "adre_land"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
