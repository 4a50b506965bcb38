/*
 * Maps rows of dbo.kund for the client in @Mandant to Kund objects, each marked Unveraendert after
 * reading, with the select list and the fields read kept in step.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the customers of the client (dbo.kund).
    /// </summary>
    public class KundMapper : DatenMapper<Kund>, IKundMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only three columns are fetched; a column added to ErzeugeDatenObjektAus must be
            // added here too.
            _SqlSelectAlle = "SELECT kund_key_kund, kund_kund, kund_kurz FROM dbo.kund WHERE kund_mandant = @Mandant";
        }

        public override Kund ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Kund
            {
                kund_key_kund = _ErmittleWert<int>(datensatz, "kund_key_kund"),
                kund_kund = _ErmittleWert<decimal>(datensatz, "kund_kund"),
                kund_kurz = _ErmittleWert<string>(datensatz, "kund_kurz"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
