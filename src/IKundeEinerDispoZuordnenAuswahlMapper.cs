/*
 * Pairs a setup call with a lookup. The setup call, InitialisiereArtikelpreisOptionen, receives an
 * IDbZugriff directly instead of ServerParameter. The lookup takes a list of int keys.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKundeEinerDispoZuordnenAuswahlMapper : IDatenMapper<KundeEinerDispoZuordnenAuswahl>
    {
        void InitialisiereArtikelpreisOptionen(IDbZugriff dbZugriff);
        IList<KundeEinerDispoZuordnenAuswahl> HoleAuswahlenFuer(ServerParameter serverParameter, IList<int> keyDikuListe);
    }
}
