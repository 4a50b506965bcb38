/*
 * Maps the dbo.mwkz rows of the client in @Mandant to Mwkz objects holding key and description,
 * each marked Unveraendert.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the VAT codes of the client (dbo.mwkz).
    /// </summary>
    public class MwkzMapper : DatenMapper<Mwkz>, IMwkzMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The column names here must match the two names read in ErzeugeDatenObjektAus.
            _SqlSelectAlle = "SELECT mwkz_key_mwkz, mwkz_bez FROM dbo.mwkz WHERE mwkz_mandant = @Mandant";
        }

        public override Mwkz ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Mwkz
            {
                mwkz_key_mwkz = _ErmittleWert<int>(datensatz, "mwkz_key_mwkz"),
                mwkz_bez = _ErmittleWert<string>(datensatz, "mwkz_bez"),
                Status = ElementStatus.Unveraendert
            };
        }
    }
}
