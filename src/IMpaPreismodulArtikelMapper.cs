/*
 * Extends the generic mapper for MpaPreismodulArtikel with two HoleMpaPreismodulArtikelFuer
 * overloads and a sum query. Each is keyed by keyMpak and returns an ObservableCollection.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;
using Implementationen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IMpaPreismodulArtikelMapper : IDatenMapper<MpaPreismodulArtikel>
    {
        /// <summary>
        /// Besides the Ferg list and the sortierung string, this overload takes
        /// zeilenUeberspringen, zeilenAnzeigen and a bildnameHinzufuegen flag. The overload below
        /// takes a single keyAgru instead.
        /// </summary>
        ObservableCollection<MpaPreismodulArtikel> HoleMpaPreismodulArtikelFuer(ServerParameter serverParameter, IList<Ferg> fergliste, string sortierung, int keyMpak
                                                                                 , int zeilenUeberspringen, int zeilenAnzeigen, bool bildnameHinzufuegen);
        /// <summary>
        /// Takes a KalkulationsBerechnungsart instead of the Ferg list and sortierung used by both
        /// overloads.
        /// </summary>
        ObservableCollection<MpaPreismodulArtikel> HolePreismodulArtikelSumme(ServerParameter serverParameter, int keyMpak, KalkulationsBerechnungsart kalkulationsberechnungsart);
        ObservableCollection<MpaPreismodulArtikel> HoleMpaPreismodulArtikelFuer(ServerParameter serverParameter, IList<Ferg> fergliste, string sortierung, int keyMpak, int keyAgru);
    }
}
