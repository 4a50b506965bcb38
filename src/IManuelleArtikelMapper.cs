/*
 * Returns a list of ManuellerArtikel for the server parameters and a nullable
 * datumLetzteAusfuehrung, so null may be passed for that date.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public interface IManuelleArtikelMapper
    {
        IList<ManuellerArtikel> Ermittle(ServerParameter parameter, DateTime? datumLetzteAusfuehrung);
    }
}
