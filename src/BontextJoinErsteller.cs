/*
 * Builds the extra JOIN clauses that the receipt filters need and returns them as one SQL string.
 * A join is added only when the matching filter field is set. With neither field set it returns an
 * empty string.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class BontextJoinErsteller : IBontextJoinErsteller
    {
        public string ErstelleJoinAus(KassenbonUebersichtFilterParameter filterwerte)
        {
            if (filterwerte == null)
            {
                throw new ArgumentNullException("filterwerte");
            }

            var result = string.Empty;

            if (!string.IsNullOrEmpty(filterwerte.BonNr))
            {
                // Supplies fili_fili, which the receipt-number filter passes to
                // dbo.FRD_ErstelleKassenbonnummer.
                result += @"
  LEFT JOIN dbo.fili WITH(NOLOCK)
    ON fili_mandant  = @Mandant
   AND fili_key_fili = kabk_key_fili";
            }

            if (!string.IsNullOrEmpty(filterwerte.GutscheinNr))
            {
                // A guts row is joined if its key is the kabp_key_agru of a position of the same
                // receipt with kabp_pos_ref 255 and kabp_key_aaus 0 or 255, or the kabz_key_guts
                // of a kabz row of that receipt; the guts_nummer Like filter then keeps only
                // matching receipts.
                result += @"
  LEFT JOIN dbo.guts WITH(NOLOCK)
  ON     guts_mandant = @Mandant
  AND
  (
         guts_key_guts IN (SELECT   kabp_key_agru
                           FROM     dbo.kabp WITH(NOLOCK)
                           WHERE    kabp_mandant  = @Mandant
                           AND      kabp_key_fili = kabk_key_fili
                           AND      kabp_kasse    = kabk_kasse
                           AND      kabp_key_kast = kabk_key_kast
                           AND      kabp_bonnr    = kabk_bonnr
                           AND      kabp_pos_ref  = 255
                           AND      kabp_key_aaus IN (0, 255))
      OR guts_key_guts IN (SELECT	kabz_key_guts
                           FROM     dbo.kabz WITH(NOLOCK)
                           WHERE    kabz_mandant  = @Mandant
                           AND      kabz_key_fili = kabk_key_fili
                           AND      kabz_key_kast = kabk_key_kast
                           AND      kabz_kasse    = kabk_kasse
                           AND      kabz_bonnr    = kabk_bonnr)
  )";
            }

            return result;
        }
    }
}
