/*
 * Answers whether already reduced prices may be reduced further, using a per-client option row
 * read through IOptiMapper. InitialisiereArtikelpreisOptionen passes the database access to that
 * mapper. The query filters by client and option id 56. A missing or empty value counts as
 * allowed, and any other value is read as a number and compared with 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
    public class ArtikelpreisOptionen : IArtikelpreisOptionen
    {
        readonly IOptiMapper _OptiMapper;

        public ArtikelpreisOptionen()
            : this(DatenMapperFabrikBackendBasis.Erzeuge<IOptiMapper>())
        {
        }

        public ArtikelpreisOptionen(IOptiMapper optiMapper)
        {
            _OptiMapper = optiMapper;
        }

        public void InitialisiereArtikelpreisOptionen(IDbZugriff dbZugriff)
        {
            _OptiMapper.InitialisiereMapper(dbZugriff);
        }

        /// <summary>
        /// Examples: no row gives true, opti_wert "" gives true, "1" gives true, and "0" or "2"
        /// give false. A non-numeric value such as "ja" makes Convert.ToInt16 throw
        /// FormatException.
        /// </summary>
        public bool KoennenReduziertePreiseWeiterReduziertWerden(global::GlobaleDefinitionen.ServerParameter serverParameter)
        {
            _PruefeServerParameter(serverParameter);

            List<global::GlobaleDefinitionen.Filterkriterium> filterkriterien = _ErstelleFilterFuerOption(serverParameter);
            // Only the first returned row counts, and FirstOrDefault yields null when there is
            // none.
            global::GlobaleDefinitionen.Opti opti = _OptiMapper.HoleAlleFuerFilter(serverParameter, filterkriterien).FirstOrDefault();

            if (!_DieOptionHatEinenGueltigenWert(opti))
            {
                return true;
            }
			
            return Convert.ToInt16(opti.opti_wert) == 1;
        }

        private bool _DieOptionHatEinenGueltigenWert(global::GlobaleDefinitionen.Opti opti)
        {
			// Null and empty values both fall back to true in the caller.
			return opti != null && !string.IsNullOrEmpty(opti.opti_wert);
        }

        private List<global::GlobaleDefinitionen.Filterkriterium> _ErstelleFilterFuerOption(global::GlobaleDefinitionen.ServerParameter serverParameter)
        {
            List<global::GlobaleDefinitionen.Filterkriterium> filterliste = new List<global::GlobaleDefinitionen.Filterkriterium>();
            // The client filter keeps each client's setting separate.
            filterliste.Add(_ErstelleFilterFuer("opti_mandant", serverParameter.Mandant));
            filterliste.Add(_ErstelleFilterFuer("opti_option", 56));//56 -> Id fuer IHR_CODE_reduzierte_Preise_duerfen_weiter_reduziert_werden
            return filterliste;
        }

        /// <summary>
        /// Every filter here is an equality test of type ANZEIGEN.
        /// </summary>
        private global::GlobaleDefinitionen.Filterkriterium _ErstelleFilterFuer(string feldname, object wert)
        {
            return new global::GlobaleDefinitionen.Filterkriterium
            {
                Filtertyp = global::GlobaleDefinitionen.Filtertyp.ANZEIGEN,
                Operator = global::GlobaleDefinitionen.Operator.Gleich,
                Tabellenfeld = feldname,
                Wert = wert
            };
        }

        private void _PruefeServerParameter(global::GlobaleDefinitionen.ServerParameter serverParameter)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }
        }
    }
}
