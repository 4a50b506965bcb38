/*
 * Contract for a filter builder. Initialisiere receives an AnbAuftragsauswahlFilterParameter and
 * an ipoVedes flag, twenty read-only string properties expose named values, and nine Erstelle
 * methods return filter text as strings. Four of those methods take no argument. The other five
 * take a list of AnbAusgewaehltePosition: open Dispos and Wareneingang, each once by Bestellnummer
 * and once by WE number, plus one DesAdv variant.
 */
using System.Collections.Generic;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Dies ist die Schnittstelle für den AnbPositionsMapperFilterErsteller.
    /// </summary>
    public interface IAnbPositionsMapperFilterErsteller
    {
        string KeyLief { get; }
        string KeyAgru { get; }
        string KeySaison { get; }
        string KeyDisposaison { get; }
        string BestellNr { get; }
        string N0DesAdvBelegNr { get; }
        string LieferterminVon { get; }
        string LieferterminBis { get; }
        string Modell { get; }
        string Status { get; }
        string BelegNr { get; }
        string N0BelegNr { get; }

        string BpagBestellNr { get; }
        string BpagLfdNr { get; }
        string WpagBestellNr { get; }
        string WpagLfdNr { get; }

        string KeyWkop { get; }
        string KeyWpar { get; }
        string KeyDadk { get; }
        string KeyFili { get; }

        void Initialisiere(global::GlobaleDefinitionen.AnbAuftragsauswahlFilterParameter filter, bool ipoVedes);

        string ErstelleArtikelFilter();
        string ErstelleWeFilter();
        string ErstelleDispoFilter();

        string ErstelleAnbFilterOffenenDisposNachBestellnummer(IList<AnbAusgewaehltePosition> positionen);
     	string ErstelleAnbFilterWareneingangNachBestellnummer(IList<AnbAusgewaehltePosition> positionen);

		string ErstelleAnbFilterOffenenDisposNachWeNummer(IList<AnbAusgewaehltePosition> positionen);
		string ErstelleAnbFilterWareneingangNachWeNummer(IList<AnbAusgewaehltePosition> positionen);


        string ErstelleDesAdvFilter();
        string ErstelleAnbPositionenDesAdvFilter(IList<AnbAusgewaehltePosition> positionen);
    }
}
