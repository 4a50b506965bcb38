/*
 * Contract of the AnbPosition mapper on top of IDatenMapper<AnbPosition>. Four lookups return an
 * ObservableCollection<AnbPosition>, built either from a filter parameter object or from a list of
 * already selected positions. Four update methods follow: AktualisiereGeprueft hands back an
 * IList<BpagParameter>, while the status, Bestellstatus and Wkop updates report through a
 * FehlerObjekt.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
    public interface IAnbPositionMapper : IDatenMapper<AnbPosition>
    {
        ObservableCollection<AnbPosition> HoleAlleAnbPositionenFuer(ServerParameter parameter, AnbAuftragsauswahlFilterParameter filter);
        ObservableCollection<AnbPosition> HoleAlleAnbPositionenFuer(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
        ObservableCollection<AnbPosition> HoleAlleAnbPositionenOhneAuftragFuer(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
        ObservableCollection<AnbPosition> HoleAlleAnbPositionenDesAdvFuer(ServerParameter parameter, IList<AnbAusgewaehltePosition> positionen);
        IList<BpagParameter> AktualisiereGeprueft(ServerParameter serverParameter, IList<BpagParameter> parameterListe);
        FehlerObjekt AktualisiereStatus(ServerParameter parameter, IList<Filterkriterium> filter);
        FehlerObjekt AktualisiereBestellstatus(ServerParameter serverParameter, System.Collections.Generic.List<int> bestellNummern, byte status);
        /// <summary>
        /// rechnungsDatum is a nullable DateTime, so a caller may pass null for it while still
        /// giving the Lieferschein and Rechnung numbers.
        /// </summary>
        FehlerObjekt AktualisiereWkopDaten(ServerParameter serverParameter, IList<int> wkopListe, 
            string lieferscheinNummer, string rechnungsNummer, DateTime? rechnungsDatum);
    }
}
