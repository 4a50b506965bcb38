/*
 * One flat class carries two kinds of row: campaign positions, keyed by mpap_mandant,
 * mpap_key_mpak, mpap_key_mpap and the agru and aaus keys, and campaign totals, which fill the
 * summe, preisverlust and count fields. No member computes anything, so every figure, difference
 * and percentage is set from outside.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a marketplace price campaign with the article data shown beside it, or the totals of a campaign.
    /// </summary>
    public class MpaPreismodulArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte mpap_mandant { get; set; }
        /// <summary>
        /// Matches Mpak.mpak_key_mpak and Mppr.mppr_key_mpak in name and type.
        /// </summary>
        public int mpap_key_mpak { get; set; }
        public int mpap_key_mpap { get; set; }
        public int mpap_key_agru { get; set; }
        /// <summary>
        /// The variant key is a byte here, as in Mppr and Nosl, so it ranges from 0 to 255.
        /// </summary>
        public byte mpap_key_aaus { get; set; }
        public byte mpap_pos_ref { get; set; }
        public int mpap_key_mapl { get; set; }
        public int agru_matchcode { get; set; }
        public string agru_anr { get; set; }
        public string grps_groesse { get; set; }
        public string lief_kurz { get; set; }
        public string aaus_lianr { get; set; }
        public string attr_vedes_lieferantenanr { get; set; }
        public string agru_libez { get; set; }
        public string farb_bez { get; set; }
        public string trmk_bez { get; set; }
        public string weit_bez { get; set; }
        public string wgru_bez { get; set; }
        public string agru_memo { get; set; }
        public string sais_bez { get; set; }
        public string matr_bez { get; set; }
        public decimal rvwp_versandkosten { get; set; }
        /// <summary>
        /// Plain bool here, whereas MasArtikelUebersicht holds attr_festpreis and attr_werbeartikel
        /// as BoolWert objects, so values copied between the two need converting.
        /// </summary>
        public bool attr_festpreis { get; set; }
        public string attr_vertriebsstatus { get; set; }
        public bool attr_werbeartikel { get; set; }
        public string attr_werbemittel { get; set; }
        public string stkz_bez { get; set; }
        public string aaus_bild_name { get; set; }
        public string kond_bez { get; set; }
        public string mapl_bezeichnung { get; set; }
        public decimal mpap_bestand { get; set; }
        public decimal mpap_dispo { get; set; }
        public decimal mpap_umsatz { get; set; }
        public decimal mpap_umsatz_positiv { get; set; }
        public decimal mpap_umsatz_onlinefilialen { get; set; }
        public bool mpap_preissprung { get; set; }
        public bool mpap_filialpreis { get; set; }
        public decimal mpap_ek_brutto { get; set; }
        public decimal mpap_ek_netto { get; set; }
        public decimal mpap_rabatt { get; set; }
        public decimal mpap_kalkulation { get; set; }
        public decimal mpap_vk_soll { get; set; }
        public decimal mpap_vk_redu { get; set; }
        public decimal mpap_vk_mond { get; set; }
        public decimal mpap_vk_next { get; set; }
        /// <summary>
        /// This date and mpap_ab_datum are not nullable, so a row with neither set reads
        /// DateTime.MinValue.
        /// </summary>
        public DateTime mpap_vk_next_datum { get; set; }
        public decimal mpap_vk_neu { get; set; }
        public decimal mpap_neu_kalkulation { get; set; }
        public decimal mpap_vk_mp { get; set; }
        public decimal mpap_vk_soll_diff_prozent { get; set; }
        public decimal mpap_vk_soll_diff { get; set; }
        public DateTime mpap_ab_datum { get; set; }
        public decimal mpap_vkkond_preis { get; set; }
        public decimal mpap_bester_preis { get; set; }
        public decimal mpap_durchschnittspreis { get; set; }
        public int mpap_anzahl { get; set; }
        public decimal mpap_orq_prozent { get; set; }
        public decimal mpap_aq_prozent { get; set; }
        public decimal mpap_prof_prozent { get; set; }
        public short mpap_editor { get; set; }
        public DateTime mpap_editdat { get; set; }
        /// <summary>
        /// artikel_summe, mpap_vk_akt_summe and the three preisverlust values belong to the totals;
        /// each preisverlust field compares the two prices its name gives, vkAkt against vkMp and
        /// VkNeu, and vkMp against VkNeu.
        /// </summary>
        public int artikel_summe { get; set; }
        public decimal mpap_vk_akt_summe { get; set; }
        public decimal preisverlust_vkAkt_zu_vkMp { get; set; }
        public decimal preisverlust_vkAkt_zu_VkNeu { get; set; }
        public decimal preisverlust_vkMp_zu_vkNeu { get; set; }
        public int AnzahlPositionenInMpap { get; set; }
        public bool IstEinzelnerMarktplatzAusgewaehlt { get; set; }
    }
}
