/*
 * Maps the dbo.mwst rows of the client in @Mandant to Mwst objects holding the code key and the
 * percentage, each marked Unveraendert.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the VAT rates of the client (dbo.mwst).
    /// </summary>
    public class MwstMapper : DatenMapper<Mwst>, IMwstMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // mwst_proz is read as decimal, so the percentage keeps its stored digits.
            _SqlSelectAlle = "SELECT mwst_key_mwkz, mwst_proz FROM dbo.mwst WHERE mwst_mandant = @Mandant";
        }

        public override Mwst ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Mwst
            {
                mwst_key_mwkz = _ErmittleWert<int>(datensatz, "mwst_key_mwkz"),
                mwst_proz = _ErmittleWert<decimal>(datensatz, "mwst_proz"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
