/*
 * Adds two Vlog operations that report through FehlerObjekt, each taking a verteilung int. Their
 * inputs are BpagParameter entries or int keys.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {

    public interface IVlogMapper : IDatenMapper<Vlog> {

        FehlerObjekt ProtokolliereFuerDispo(ServerParameter serverParameter, IList<BpagParameter> liste, int verteilung);

        FehlerObjekt ProtokolliereFuerWareneingang(ServerParameter serverParameter, IList<int> keyWareneingangsposition, int verteilung);
    }
}
