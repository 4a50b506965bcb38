using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mapper of dbo.adre.
    /// </summary>
    public class AdreMapper : DatenMapper<Adre>, IAdreMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.adre WHERE adre_mandant = @Mandant";
        }

        public override Adre ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Adre
            {
                adre_ansart = _ErmittleWert<short>(datensatz, "adre_ansart"),
                adre_name1 = _ErmittleWert<string>(datensatz, "adre_name1"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
