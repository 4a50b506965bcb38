/*
 * Extends the generic mapper for KennzahlenWerteBkor with one query that takes filter criteria and
 * a BkorWerte value and returns a list.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKennzahlenWerteBkorMapper : IDatenMapper<KennzahlenWerteBkor>
    {
        IList<KennzahlenWerteBkor> HoleKennzahlenBkor(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, BkorWerte bkorWerte);
    }
}
