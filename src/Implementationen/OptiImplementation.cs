using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Backend.Basis;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// Reads the options of a client (dbo.opti) as typed values.
    /// </summary>
    public class OptiImplementation
    {
        private readonly IOptiMapper _OptiMapper = DatenMapperFabrikBackendBasis.Erzeuge<IOptiMapper>();

        public void InitialisiereImplementation(IDbZugriff dbZugriff)
        {
            _OptiMapper.InitialisiereMapper(dbZugriff);
        }

        /// <summary>
        /// "1" or "true" give true, any other value false; a missing option or an empty value
        /// gives the default.
        /// </summary>
        public bool HoleBoolWertMitDefault(ServerParameter serverParameter, int option, bool standardwert)
        {
            var filter = new List<Filterkriterium>
            {
                new Filterkriterium { Tabellenfeld = "opti_option", Operator = Operator.Gleich, Wert = option }
            };
            Opti opti = _OptiMapper.HoleAlleFuerFilter(serverParameter, filter).FirstOrDefault();
            if (opti == null || string.IsNullOrWhiteSpace(opti.opti_wert)) return standardwert;

            string wert = opti.opti_wert.Trim();
            return wert == "1" || string.Equals(wert, "true", StringComparison.OrdinalIgnoreCase);
        }
    }
}
