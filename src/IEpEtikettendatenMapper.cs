/*
 * Extends the generic mapper for EpEtikettendaten with three lookups that return IList results.
 * They are keyed by keyFili, by keyAgru, or by an article barcode combined with keyFili.
 */
#region

using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IEpEtikettendatenMapper : IDatenMapper<EpEtikettendaten>
    {
        IList<EpEtikettendaten> HoleEtikettendatenFuer(ServerParameter serverParameter, int keyFili);

        IList<EpEtikettendaten> HoleEtikettendatenFuerArtikel(ServerParameter serverParameter, int keyAgru);

        IList<EpEtikettendaten> HoleEtikettendatenFuerEanUndFiliale(ServerParameter serverParameter, string artikelbarcode, int keyFili);
    }
}
