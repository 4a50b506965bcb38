/*
 * Calls the stored procedure dbo.SWR_UpdateBkorDispo through the base class's _FuehreProzedurAus.
 * It wraps the FehlerObjekt that comes back in a BuchungsergebnisUpdateBkorDispo.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Eigenschaftsaenderung
{
    /// <summary>
    /// Runs SWR_UpdateBkorDispo, which carries an article change onto the dispo bookings.
    /// </summary>
    public class AusfuehrerSwrUpdateBkorDispo : SpAusfuehrer, ISpAusfuehrer<IBuchungsparameterUpdateBkorDispo, BuchungsergebnisUpdateBkorDispo>
    {
        /// <summary>
        /// Client and editor come from serverParameter, while KeyAgru, KeyAaus and the three flags
        /// come from parameter. Each parameter name must match a parameter that the procedure
        /// declares.
        /// </summary>
        public BuchungsergebnisUpdateBkorDispo Execute(ServerParameter serverParameter, IBuchungsparameterUpdateBkorDispo parameter)
        {
            return new BuchungsergebnisUpdateBkorDispo
            {
                Buchungsfehler = _FuehreProzedurAus(serverParameter, "dbo.SWR_UpdateBkorDispo",
                    _Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    _Abfrage.ErzeugeParameter("@KeyAgru", parameter.KeyAgru),
                    _Abfrage.ErzeugeParameter("@KeyAaus", parameter.KeyAaus),
                    _Abfrage.ErzeugeParameter("@DispoAktualisieren", parameter.DispoAktualisieren),
                    _Abfrage.ErzeugeParameter("@Etiketten", parameter.Etiketten),
                    _Abfrage.ErzeugeParameter("@Karteikarte", parameter.Karteikarte),
                    _Abfrage.ErzeugeParameter("@Editor", serverParameter.Editor))
            };
        }
    }
}
