/*
 * Calls the stored procedure dbo.SWR_UpdateBkorBestand through the base class's
 * _FuehreProzedurAus. It wraps the FehlerObjekt that comes back in a
 * BuchungsergebnisUpdateBkorBestand.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    /// <summary>
    /// Runs SWR_UpdateBkorBestand, which carries an article change onto the stock bookings.
    /// </summary>
    public class AusfuehrerSwrUpdateBkorBestand : SpAusfuehrer, ISpAusfuehrer<IBuchungsparameterUpdateBkorBestand, BuchungsergebnisUpdateBkorBestand>
    {
        /// <summary>
        /// Client and editor come from serverParameter, while KeyAgru, KeyAaus and the three flags
        /// come from parameter. Each parameter name must match a parameter that the procedure
        /// declares.
        /// </summary>
        public BuchungsergebnisUpdateBkorBestand Execute(ServerParameter serverParameter, IBuchungsparameterUpdateBkorBestand parameter)
        {
            return new BuchungsergebnisUpdateBkorBestand
            {
                Buchungsfehler = _FuehreProzedurAus(serverParameter, "dbo.SWR_UpdateBkorBestand",
                    _Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    _Abfrage.ErzeugeParameter("@KeyAgru", parameter.KeyAgru),
                    _Abfrage.ErzeugeParameter("@KeyAaus", parameter.KeyAaus),
                    _Abfrage.ErzeugeParameter("@BestandAktualisieren", parameter.BestandAktualisieren),
                    _Abfrage.ErzeugeParameter("@Etiketten", parameter.Etiketten),
                    _Abfrage.ErzeugeParameter("@Karteikarte", parameter.Karteikarte),
                    _Abfrage.ErzeugeParameter("@Editor", serverParameter.Editor))
            };
        }
    }
}
