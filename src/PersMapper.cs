/*
 * Maps dbo.pers rows of the client in @Mandant to Pers objects marked Unveraendert, holding the
 * key, the number read as decimal and the short name.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the staff of the client (dbo.pers).
    /// </summary>
    public class PersMapper : DatenMapper<Pers>, IPersMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // These three columns are the ones ErzeugeDatenObjektAus reads; keep both lists in
            // step.
            _SqlSelectAlle = "SELECT pers_key_pers, pers_pers, pers_kurz FROM dbo.pers WHERE pers_mandant = @Mandant";
        }

        public override Pers ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Pers
            {
                pers_key_pers = _ErmittleWert<int>(datensatz, "pers_key_pers"),
                pers_pers = _ErmittleWert<decimal>(datensatz, "pers_pers"),
                pers_kurz = _ErmittleWert<string>(datensatz, "pers_kurz"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
