using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Schnittstelle für den AnbGeprueftStatusAktualisierer-Ausfuehrer. Mit diesem Objekt werden die SQL Statements erstellt und ausgeführt,
    /// wenn die Daten aus den AnbListen ein- oder entfernt werden sollen.
    /// </summary>
    public interface IAnbGeprueftStatusAktualisierer
    {
        void Initialisiere(IAbfragenAusfuehrer abfrage);
        /// <summary>
        /// Processes the parameter list in blocks, using the query executor passed to
        /// Initialisiere.
        /// </summary>
        void AktualisiereBlockweise(ServerParameter serverParameter, IList<BpagParameter> parameterListe);
    }
}
