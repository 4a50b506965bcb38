/*
 * Builds filter text together with IDataParameter values. The Erstelle filter method takes no
 * arguments, so Initialisiere supplies its server, executor and filter inputs.
 */
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {

    public interface ITransferFilterErsteller {

        void Initialisiere(ServerParameter serverParameter, IAbfragenAusfuehrer abfragenAusfuehrer, TrfsAuswahlFilterParameter filterParameter);

        string ErstelleFilterUndFilterParameter();

        /// <summary>
        /// Takes a list of belegnummern directly instead of relying on the initialised filter
        /// parameters.
        /// </summary>
        string ErstelleFilterFuerBelegnummern(System.Collections.Generic.List<string> belegnummern);

        IDataParameter[] DatenParameter { get; set; }
    }
}
