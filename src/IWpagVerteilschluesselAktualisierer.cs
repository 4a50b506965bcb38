/*
 * Initialisiere hands over an IAbfragenAusfuehrer. AktualisiereBlockweise has the same parameters
 * as IWpagMapper.AktualisiereVerteilschluessel.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{

    public interface IWpagVerteilschluesselAktualisierer
    {

        void Initialisiere(IAbfragenAusfuehrer abfrage);

        FehlerObjekt AktualisiereBlockweise(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert);
    }
}
