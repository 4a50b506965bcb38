/*
 * Selects the rows of dbo.vere whose vere_mandant equals the @Mandant parameter;
 * ErzeugeDatenObjektAus turns a row into a Vere holding vere_verein, with Status set to
 * ElementStatus.Geladen.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of dbo.vere, the association of a supplier.
    /// </summary>
    public class VereMapper : DatenMapper<Vere>, IVereMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.vere WHERE vere_mandant = @Mandant";
        }

        public override Vere ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Other columns that SELECT * returns are not read.
            return new Vere
            {
                vere_verein = _ErmittleWert<string>(datensatz, "vere_verein"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
