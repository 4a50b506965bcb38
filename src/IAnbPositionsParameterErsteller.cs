/*
 * Declares methods that return IDataParameter arrays for the AnbPosition queries. Initialiisere
 * receives the query executor and an IAnbPositionsMapperFilterErsteller. Four ErstelleFuer
 * variants then work from either the selection filter or a list of selected positions, with
 * separate variants for positions without Auftrag and for DesAdv.
 */
using System.Collections.Generic;
using System.Data;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Schnittstelle für den IAnbPositionsParameterErsteller.
    /// </summary>
    public interface IAnbPositionsParameterErsteller
    {
        void Initialiisere(IAbfragenAusfuehrer abfrage, IAnbPositionsMapperFilterErsteller filterErsteller);

        IDataParameter[] ErstelleFuer(global::GlobaleDefinitionen.ServerParameter parameter, global::GlobaleDefinitionen.AnbAuftragsauswahlFilterParameter filter);
        IDataParameter[] ErstelleFuer(global::GlobaleDefinitionen.ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
        IDataParameter[] ErstelleFuerPostionenOhneAuftrag(global::GlobaleDefinitionen.ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
        IDataParameter[] ErstelleFuerDesAdv(global::GlobaleDefinitionen.ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
    }
}
