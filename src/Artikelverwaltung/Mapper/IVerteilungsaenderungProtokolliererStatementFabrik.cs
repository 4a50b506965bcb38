using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{

    /// <summary>Diese Schnittstelle definiert Methoden, welche in der Lage sind SQL Statements für die
    /// ausführung einer SP mit entsprechenden XML Dokumenten zu erstellen.</summary>
    public interface IVerteilungsaenderungProtokolliererStatementFabrik
    {

        /// <summary>
        /// Diese Methode versucht ein SQL-Statement für die ausführung der 
        /// SP LagerVerteilung_ProtokolliereDispo zu erstellen.
        /// </summary>
        /// <param name="keyWareneingangsposition">Gibt die Liste der Verteilungen wieder, für welche das Protokollieren
        /// nicht zielführen ist.</param>
        /// <returns>Liefert eine ausführbares SQL-Statement wieder.</returns>
        string ErstelleStatementFuerDispo(IList<BpagParameter> keyWareneingangsposition);

        /// <summary>
        /// Diese Methode versucht ein SQL-Statement für die ausführung der 
        /// SP LagerVerteilung_ProtokolliereWepo zu erstellen.
        /// </summary>
        /// <param name="keyWareneingangsposition">Gibt die Liste der Verteilungen wieder, für welche das Protokollieren
        /// nicht zielführen ist.</param>
        /// <returns>Liefert eine ausführbares SQL-Statement wieder.</returns>
        string ErstelleStatementFuerWareneingang(IList<int> keyWareneingangsposition);
    }
}
