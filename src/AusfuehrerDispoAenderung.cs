/*
 * Posts an order-line change as one stored-procedure call per position. Each call passes the
 * header values of the parameter object (article, variant, order numbers, currency), client and
 * editor from the server parameter, and that position's branch, size reference, rate and prices.
 * Every call's FehlerObjekt replaces the previous one, so the result holds the error object of the
 * last call made.
 */
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs SWR_DispoAenderung for each size of the order line; it stops at the first size that
    /// fails.
    /// </summary>
    public class AusfuehrerDispoAenderung : SpAusfuehrer, IAusfuehrerDispoAenderung
    {
        public BuchungsergebnisDispoAenderung Execute(ServerParameter serverParameter, IBuchungsparameterDispoAenderung parameter)
        {
            // With no positions the loop never runs and the result carries this new FehlerObjekt.
            var fehler = new FehlerObjekt();
            foreach (BuchungsparameterDispoAenderungPosition position in parameter.Positionen)
            {
                fehler = _FuehreProzedurAus(serverParameter, "dbo.SWR_DispoAenderung",
                    _Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    _Abfrage.ErzeugeParameter("@Editor", serverParameter.Editor),
                    _Abfrage.ErzeugeParameter("@KeyAgru", parameter.KeyAgru),
                    _Abfrage.ErzeugeParameter("@KeyAaus", parameter.KeyAaus),
                    _Abfrage.ErzeugeParameter("@BestNr", parameter.BestNr),
                    _Abfrage.ErzeugeParameter("@LfdNr", parameter.LfdNr),
                    _Abfrage.ErzeugeParameter("@Waehrung", parameter.Waehrung),
                    _Abfrage.ErzeugeParameter("@KeyFili", position.KeyFili),
                    _Abfrage.ErzeugeParameter("@PosRef", position.PosRef),
                    _Abfrage.ErzeugeParameter("@Kurs", position.Kurs),
                    _Abfrage.ErzeugeParameter("@EkLief", position.EkLief),
                    _Abfrage.ErzeugeParameter("@EkNetto", position.EkNetto),
                    _Abfrage.ErzeugeParameter("@EkBrutto", position.EkBrutto),
                    _Abfrage.ErzeugeParameter("@EkKosten", position.EkKosten),
                    _Abfrage.ErzeugeParameter("@VkSollBrutto", position.VkSollBrutto),
                    _Abfrage.ErzeugeParameter("@KeyPrak", position.KeyPrak));
                // Positions after the failing one are never sent to the procedure.
                if (fehler.HatFehler()) break;
            }
            return new BuchungsergebnisDispoAenderung { Buchungsfehler = fehler };
        }
    }
}
