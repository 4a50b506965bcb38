/*
 * HoleRechnungsMitWareneingangspositionen returns nothing. The interface exposes an
 * InvPositionenUndWareneingang only through the settable Ergebnis property.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IInvZuordnungMapper : IDatenMapper<InvRechnungsposition>
    {
        void HoleRechnungsMitWareneingangspositionen(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);
        InvPositionenUndWareneingang Ergebnis { get; set; }
    }
}
