/*
 * Returns a fixed GROUP BY clause for transfer queries. The DATEADD/DATEDIFF pairs cut
 * lsbp_editdat and lsbp_anlagedatum to midnight, so rows group by calendar day rather than exact
 * time.
 */
namespace ElvoNex.Datenzugriff
{
    public class TransferGroupByErsteller : ITransferGroupByErsteller
    {
        public string ErstelleGroupBy()
        {
            return "GROUP BY agru_mandant, agru_anr, agru_libez, lief_kurz, aaus_lianr, agru_key_agru, aaus_key_aaus, lage_lagerplatz,\r\n" +
                   "          lsbp_ls_artikel, lsbp_key_lsbk, lsbp_key_fili_von, lsbp_key_fili_an, lsbp_pos_ref, grps_druck,\r\n" +
                   "          von.fili_fili, von.fili_kurz, an.fili_fili, an.fili_kurz, aaus_bild_name ,lsbk_ls_benutzer,\r\n" +
                   "\t\t  benu_login, arvk_vk_akt, DATEADD(dd, 0, DATEDIFF(dd, 0, lsbp_editdat)), DATEADD(dd, 0, DATEDIFF(dd, 0, lsbp_anlagedatum))";
        }
    }
}
