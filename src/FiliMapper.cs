/*
 * Maps branch rows of dbo.fili for one client: the select-all statement filters on the @Mandant
 * parameter, and each record becomes a Fili.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the branches of dbo.fili.
    /// </summary>
    public class FiliMapper : DatenMapper<Fili>, IFiliMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.fili WHERE fili_mandant = @Mandant";
        }

        public override Fili ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Only these four columns are read, each by name; the other columns SELECT * returns
            // are ignored, and Status is set to Geladen.
            return new Fili
            {
                fili_mandant = _ErmittleWert<byte>(datensatz, "fili_mandant"),
                fili_key_fili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                fili_fili = _ErmittleWert<decimal>(datensatz, "fili_fili"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
