/*
 * Posts a price change of a goods receipt as one stored-procedure call per position, passing the
 * header's article, variant and receipt key with each position's branch, size reference, key, rate
 * and prices. Client and editor come from the server parameter. Every call's FehlerObjekt replaces
 * the previous one, so the result holds that of the last call made.
 */
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Runs SWR_WePreisAenderung for each size of the goods receipt; it stops at the first size
    /// that fails.
    /// </summary>
    public class AusfuehrerWePreisAenderung : SpAusfuehrer, IAusfuehrerWePreisAenderung
    {
        public BuchungsergebnisWePreisAenderung Execute(ServerParameter serverParameter, IBuchungsparameterWePreisAenderung parameter)
        {
            // With no positions the loop never runs and the result carries this new FehlerObjekt.
            var fehler = new FehlerObjekt();
            foreach (BuchungsparameterWePreisAenderungPosition position in parameter.Positionen)
            {
                fehler = _FuehreProzedurAus(serverParameter, "dbo.SWR_WePreisAenderung",
                    _Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                    _Abfrage.ErzeugeParameter("@Editor", serverParameter.Editor),
                    _Abfrage.ErzeugeParameter("@KeyAgru", parameter.KeyAgru),
                    _Abfrage.ErzeugeParameter("@KeyAaus", parameter.KeyAaus),
                    _Abfrage.ErzeugeParameter("@KeyWkop", parameter.KeyWkop),
                    _Abfrage.ErzeugeParameter("@KeyFili", position.KeyFili),
                    _Abfrage.ErzeugeParameter("@PosRef", position.PosRef),
                    _Abfrage.ErzeugeParameter("@KeyWpag", position.KeyWpag),
                    _Abfrage.ErzeugeParameter("@Kurs", position.Kurs),
                    _Abfrage.ErzeugeParameter("@EkLief", position.EkLief),
                    _Abfrage.ErzeugeParameter("@EkNetto", position.EkNetto),
                    _Abfrage.ErzeugeParameter("@EkBrutto", position.EkBrutto),
                    _Abfrage.ErzeugeParameter("@EkKosten", position.EkKosten),
                    _Abfrage.ErzeugeParameter("@VkSollBrutto", position.VkSollBrutto));
                // Positions after the failing one are never sent to the procedure.
                if (fehler.HatFehler()) break;
            }
            return new BuchungsergebnisWePreisAenderung { Buchungsfehler = fehler };
        }
    }
}
