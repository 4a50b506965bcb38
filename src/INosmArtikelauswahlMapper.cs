/*
 * Extends the generic mapper for NosmArtikel with one selection query. It combines filter
 * criteria, a list of keyAgru values, Ferg entries, the istDieDbVerschluesselt flag and list
 * definitions.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface INosmArtikelauswahlMapper : IDatenMapper<NosmArtikel>
    {
        ObservableCollection<NosmArtikel> HoleArtikelAuswahl(ServerParameter serverParameter, IList<Filterkriterium> filter, IList<int> listeKeyAgru
                                                             , ObservableCollection<Ferg> ferg, bool istDieDbVerschluesselt, ArtikellistenDefinitionen listenDefinitionen);
    }
}
