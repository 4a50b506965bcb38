/*
 * Maps rows of dbo.bpag to Bpag objects. The select-all statement is limited to one client, and
 * each record read becomes an object whose Status is Geladen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the size and branch quantities of supplier order lines, dbo.bpag.
    /// </summary>
    public class BpagMapper : DatenMapper<Bpag>, IBpagMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only rows whose bpag_mandant equals @Mandant are read, and without ORDER BY the
            // database chooses the row order.
            _SqlSelectAlle = "SELECT * FROM dbo.bpag WHERE bpag_mandant = @Mandant";
        }

        /// <summary>
        /// The generic type of each call decides how a column is read, for example byte for
        /// bpag_mandant, short for bpag_lfd_nr and decimal for bpag_menge and the three bpag_ek
        /// columns.
        /// </summary>
        public override Bpag ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Bpag
            {
                bpag_mandant = _ErmittleWert<byte>(datensatz, "bpag_mandant"),
                bpag_bestnr = _ErmittleWert<int>(datensatz, "bpag_bestnr"),
                bpag_key_agru = _ErmittleWert<int>(datensatz, "bpag_key_agru"),
                bpag_key_aaus = _ErmittleWert<byte>(datensatz, "bpag_key_aaus"),
                bpag_lfd_nr = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),
                bpag_pos_ref = _ErmittleWert<byte>(datensatz, "bpag_pos_ref"),
                bpag_key_fili = _ErmittleWert<int>(datensatz, "bpag_key_fili"),
                bpag_menge = _ErmittleWert<decimal>(datensatz, "bpag_menge"),
                bpag_ek = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                bpag_ek_brutto = _ErmittleWert<decimal>(datensatz, "bpag_ek_brutto"),
                bpag_ek_kosten = _ErmittleWert<decimal>(datensatz, "bpag_ek_kosten"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
