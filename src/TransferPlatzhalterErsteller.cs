/*
 * Returns extra SELECT columns for the transfer query.
 */
namespace ElvoNex.Datenzugriff
{
    public class TransferPlatzhalterErsteller : ITransferPlatzhalterErsteller
    {
        public string ErstellePlatzhalter()
        {
            // The text starts with a comma so it can be appended to an existing column list. The
            // lsbp dates are cut to the day by DATEADD/DATEDIFF. The booking values are MAXed and
            // the quantities SUMmed, so the statement needs a matching GROUP BY.
            string platzhalter = @"         ,lsbk_ls_benutzer,
          MAX(bkor_budat) AS bkor_budat,
		  MAX(bkor_buchart) AS bkor_buchart,
          benu_login, 
          arvk_vk_akt,
          DATEADD(dd, 0, DATEDIFF(dd, 0, lsbp_editdat)) AS lsbp_editdat,
          DATEADD(dd, 0, DATEDIFF(dd, 0, lsbp_anlagedatum)) AS lsbp_anlagedatum,
          SUM(lsbp_menge_offen) AS lsbp_menge_offen,
          SUM(lsbp_menge) AS lsbp_menge";

            return platzhalter;
        }
    }
}
