/*
 * Extends ISqlErsteller with an Erstelle method that returns nothing. It takes server parameters,
 * filters, Aein settings and list definitions.
 */
#region

using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IMasUebersichtSqlErsteller : ISqlErsteller
    {
        void Erstelle(ServerParameter parameter, IList<Filterkriterium> filter, IList<global::GlobaleDefinitionen.Einstellungenverwaltung.Aein> einstellungen, ArtikellistenDefinitionen listenDefinitionen);
    }
}
