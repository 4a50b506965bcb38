/*
 * Extends the generic mapper for Mppr with an update taking an Mpak that returns a FehlerObjekt,
 * and a price query keyed by keyAgru and a byte keyAaus.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IMpprMapper : IDatenMapper<Mppr>
    {
        FehlerObjekt AktualisiereMarktplatzPreise(ServerParameter serverParameter, Mpak mpak);
        IList<Mppr> HoleGueltigePreiseFuerAlleMarktplaetze(ServerParameter serverParameter, int keyAgru, byte keyAaus);
    }
}
