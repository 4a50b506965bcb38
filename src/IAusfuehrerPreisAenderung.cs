using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den AusfuehrerPreisAenderung.
    /// </summary>
    public interface IAusfuehrerPreisAenderung
    {
        void Initialisiere(IDbZugriff dbZugriff);

        /// <summary>
        /// Updates prices for all given positions and reports the outcome in the returned
        /// FehlerObjekt.
        /// </summary>
        FehlerObjekt AktualisierePreiseFuer(ServerParameter parameter, IList<AnbPosition> positionen);
    }
}
