/*
 * Maps rows of dbo.lief for the client in @Mandant to Lief objects marked Geladen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of dbo.lief.
    /// </summary>
    public class LiefMapper : DatenMapper<Lief>, ILiefMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // SELECT * returns every column of the table, but only the three columns read in
            // ErzeugeDatenObjektAus reach the Lief.
            _SqlSelectAlle = "SELECT * FROM dbo.lief WHERE lief_mandant = @Mandant";
        }

        public override Lief ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Lief
            {
                lief_key_lief = _ErmittleWert<int>(datensatz, "lief_key_lief"),
                lief_lief = _ErmittleWert<decimal>(datensatz, "lief_lief"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
