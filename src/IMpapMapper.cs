/*
 * Extends the generic mapper for Mpap with eleven methods that return a FehlerObjekt, plus one
 * IList query and one bool check. Most are addressed by keyMpak, a filter list, an Mpak aktion or
 * a MpaPreismodulArtikelHolenParameter.
 */
#region

using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IMpapMapper : IDatenMapper<Mpap>
    {
        /// <summary>
        /// The trailing filter, amplFilter and keygru parameters are optional and may be omitted;
        /// keygru is nullable.
        /// </summary>
        FehlerObjekt SpeichereNeuePositionen(ServerParameter serverParameter, int keyMpak, bool ladeArtikelOhneBestand, bool nurArtikelMitEinemAktivenMarktplatz, string filter = "", string amplFilter = "", int? keygru = null);
        /// <summary>
        /// keyAgru is optional and nullable here, as it is in AktualisiereMarktplatzpreiseAusMppr.
        /// </summary>
        FehlerObjekt AktualisierePositionspreise(ServerParameter serverParameter, int keyMpak, int? keyAgru = null);
        /// <summary>
        /// This method and the two below take a MpaPreismodulArtikelHolenParameter from the
        /// Implementationen namespace rather than a single key.
        /// </summary>
        FehlerObjekt AktualisiereBerechneteFelder(ServerParameter serverParameter, global::Implementationen.MpaPreismodulArtikelHolenParameter parameter);
        FehlerObjekt AktualisiereAbverkaufsquote(ServerParameter serverParameter, global::Implementationen.MpaPreismodulArtikelHolenParameter mpaPreismodulArtikelHolenParameter);
        FehlerObjekt AktualisiereProfitability(ServerParameter serverParameter, global::Implementationen.MpaPreismodulArtikelHolenParameter mpaPreismodulArtikelHolenParameter);
        /// <summary>
        /// Takes a filter list and a MarktplatzPreisBerechnung instead of keyMpak.
        /// </summary>
        FehlerObjekt AktualisiereMarktplatzpreise(ServerParameter serverParameter, IList<Filterkriterium> filter, MarktplatzPreisBerechnung berechnung);
        FehlerObjekt AktualisierePreiseFuerEinenArtikel(ServerParameter serverParameter, MpaPreismodulArtikel artikel);
        FehlerObjekt AktualisiereMarktplatzpreiseAusMppr(ServerParameter serverParameter, int keyMpak, int? keyAgru = null);
        /// <summary>
        /// Acts on a given list of positions, while the next method takes only a keyMpak.
        /// </summary>
        FehlerObjekt AktualisiereMarktplatzpreiseEntferneAusgewaehlteArtikel(ServerParameter serverParameter, IList<MpaPreismodulArtikel> positionen);
        FehlerObjekt AktualisiereMarktplatzpreiseEntferneAlleAusEinerAktion(ServerParameter serverParameter, int keyMpak);
        FehlerObjekt AktualisiereMpapBeruecksichtigeZusaetzlicheFilterkriterien(ServerParameter serverParameter, Mpak aktion);
        /// <summary>
        /// Unlike the FehlerObjekt methods, this returns an IList of Mpap and the next method
        /// returns a bool; both take the Mpak aktion.
        /// </summary>
        IList<Mpap> HoleEinePositionMitVkNeuUngleichVkMp(ServerParameter serverParameter, Mpak aktion);
        bool AktionPositionenExistanzCheck(ServerParameter serverParameter, Mpak aktion);
    }
}
