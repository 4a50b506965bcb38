/*
 * Returns a fixed block of LEFT JOINs to season, booking, user and price tables for the transfer
 * query. The block references agru_, aaus_ and lsbp_ columns, so the surrounding statement must
 * already contain those tables.
 */
namespace ElvoNex.Datenzugriff
{
    public class TransferJoinErsteller : ITransferJoinErsteller
    {
        public string ErstelleJoin()
        {
            // For the arvk price join, v1 keeps only the branch-0 row with the latest arvk_ab that
            // is not after the current time, and among rows with that date the smallest
            // arvk_pos_ref.
            string sqlJoins = @"
     LEFT JOIN dbo.sais ON sais_mandant = lsbp_mandant
	                   AND sais_key_saison = agru_key_saison
     LEFT JOIN dbo.bkor ON bkor_mandant = lsbp_mandant
                       AND bkor_nummer = lsbp_bkor_nummer
     LEFT JOIN dbo.benu ON benu.benu_userid = lsbp_anlageeditor
     LEFT JOIN dbo.arvk v1 ON v1.arvk_mandant = aaus_mandant 
                          AND v1.arvk_key_agru = aaus_key_agru
                          AND v1.arvk_key_aaus = aaus_key_aaus
                          AND v1.arvk_key_fili = 0 
                          AND v1.arvk_ab = (SELECT MAX(v2.arvk_ab)
                                              FROM dbo.arvk v2
                                             WHERE v1.arvk_mandant = v2.arvk_mandant
                                               AND v1.arvk_key_agru = v2.arvk_key_agru
                                               AND v1.arvk_key_aaus = v2.arvk_key_aaus
                                               AND v2.arvk_key_fili = 0
                                               AND v2.arvk_ab <= GETDATE())
                          AND v1.arvk_pos_ref = (SELECT MIN(v3.arvk_pos_ref) 
                                                      FROM dbo.arvk v3
                                                     WHERE v1.arvk_mandant = v3.arvk_mandant
                                                       AND v1.arvk_key_agru = v3.arvk_key_agru
                                                       AND v1.arvk_key_aaus = v3.arvk_key_aaus
                                                       AND v3.arvk_key_fili = 0
                                                       AND v1.arvk_ab = v3.arvk_ab)
";

            return sqlJoins;
        }
    }
}
