/*
 * Extends the generic mapper for KennzahlenWerteZeitraum with two queries that share one
 * signature: keyAgru plus a vonDatum–bisDatum range. They differ only by name, one for days or
 * weeks and one for months.
 */
#region

using System;
using System.Collections.Generic;
using GlobaleDefinitionen;

#endregion

namespace ElvoNex.Datenzugriff
{
    public interface IKennzahlenWerteZeitraumMapper : IDatenMapper<KennzahlenWerteZeitraum>
    {
        IList<KennzahlenWerteZeitraum> HoleKennzahlWerteFuerTageOderWochen(ServerParameter parameter, int keyAgru, DateTime vonDatum, DateTime bisDatum);
        IList<KennzahlenWerteZeitraum> HoleKennzahlWerteFuerMonate(ServerParameter parameter, int keyAgru, DateTime vonDatum, DateTime bisDatum);
    }
}
