using System.Data;
using ElvoNex.Datenzugriff;

namespace ElvoNex.Datenzugriff.Vorlagen
{
    /// <summary>
    /// A mapper that builds its object from a row another mapper has read, through that mapper's
    /// Abfragen.
    /// </summary>
    public interface IDatenObjektErzeuger<T>
    {
        void SetAbfrage(IAbfragenAusfuehrer abfrage);

        T ErzeugeDatenObjektAus(IDataRecord datensatz);
    }
}
