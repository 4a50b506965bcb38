/*
 * ErstelleFilterFuer takes a list of InbPosition and returns nothing. The four settable filter
 * lists for Fili, Pers, Kasse and Kabk are the only outputs this interface exposes.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IInbPositionBezeichnungenFilterErsteller
    {
        IList<Filterkriterium> FilterFili { get; set; }
        IList<Filterkriterium> FilterPers { get; set; }
        IList<Filterkriterium> FilterKasse { get; set; }
        IList<Filterkriterium> FilterKabk { get; set; }

        void ErstelleFilterFuer(IList<InbPosition> inbPositionen);
    }
}
