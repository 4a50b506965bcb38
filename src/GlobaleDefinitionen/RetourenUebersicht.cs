/*
 * Receives one row of the returns overview. Most properties carry the name of a field in
 * RetListenDefinitionen, with l.lief_retouren_konditionen appearing as lief_retouren_konditionen.
 * rekl_bez, reer_bez and the two StatusText properties have no entry there, and its Lieferant
 * field has no property here. Columns left out of a statement keep default values, so 0, false or
 * DateTime.MinValue may mean not selected rather than stored.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of the returns overview; the columns present depend on the chosen list columns.
    /// </summary>
    public class RetourenUebersicht : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// rvwp_key_rvwp, agru_key_agru, aaus_key_aaus, rvwp_status_kunde and rvwp_status_lieferant
        /// are the columns RetListenDefinitionen marks ImmerHinzufuegen.
        /// </summary>
        public int rvwp_key_rvwp { get; set; }
        public int agru_key_agru { get; set; }
        public byte aaus_key_aaus { get; set; }
        public string aaus_bild_name { get; set; }
        public DateTime rvwp_anlagedatum { get; set; }
        public int rvwp_key_lief { get; set; }
        public string LieferantKurz { get; set; }
        public string HerstellerKurz { get; set; }
        public string agru_anr { get; set; }
        public string grps_groesse { get; set; }
        public string aaus_lianr { get; set; }
        public string agru_libez { get; set; }
        public string farb_bez { get; set; }
        public string sais_bez { get; set; }
        public string weit_bez { get; set; }
        /// <summary>
        /// This is a DateTime here but a DateTime? in RetourePosition, so a null date cannot be
        /// held. The same holds for rvwp_we_datum and rvwp_antwort_datum.
        /// </summary>
        public DateTime rvwp_erledigungsdatum { get; set; }
        public string aaus_OrderNr { get; set; }
        public string kdap_name { get; set; }
        public string pers_kurz { get; set; }
        public string rvwp_bemerkung { get; set; }
        public string FilialeVerkauf { get; set; }
        public int rvwp_menge { get; set; }
        public decimal rvwp_ek_netto { get; set; }
        public decimal rvwp_vk_ist_brutto { get; set; }
        public bool rvwp_kunde_hat_ersatz { get; set; }
        public decimal rvwp_reparatur { get; set; }
        public string adre_telefon { get; set; }
        public string adre_email { get; set; }
        public string rekl_bez { get; set; }
        public string reer_bez { get; set; }
        public string benu_login { get; set; }
        public DateTime rvwp_editdat { get; set; }
        public string rvwp_retourennummer { get; set; }
        public string rvwp_retourennummer_kasse { get; set; }
        public short rvwp_retourenart { get; set; }
        public byte rvwp_status_kunde { get; set; }
        public byte rvwp_status_lieferant { get; set; }
        public string lief_retouren_konditionen { get; set; }
        public bool rvwp_vertrauenslimit { get; set; }
        public bool rvwp_bestand_reduzieren { get; set; }
        /// <summary>
        /// Grund, Erledigung and Wo come from three joins of the same table tbst, under the aliases
        /// g, w and o.
        /// </summary>
        public string Grund { get; set; }
        public string Erledigung { get; set; }
        public string Wo { get; set; }
        public int rvwp_retouren_posnr { get; set; }
        public decimal rvwp_sonstiges1 { get; set; }
        public decimal rvwp_sonstiges2 { get; set; }
        public bool rvwp_kunde_informiert { get; set; }
        public decimal rvwp_gutschriftswert { get; set; }
        public DateTime rvwp_antwort_datum { get; set; }
        public string filialeBestandsverschiebung { get; set; }
        public bool rvwp_bestand_gebucht { get; set; }
        public string adre_firma { get; set; }
        public string adre_firma2 { get; set; }
        public string adre_name1 { get; set; }
        public string adre_name2 { get; set; }
        /// <summary>
        /// This is an int? here but an int in RetourePosition.
        /// </summary>
        public int? rvwp_key_kund { get; set; }
        public decimal kund_kund { get; set; }
        public string rvwp_bonnr { get; set; }
        public DateTime rvwp_we_datum { get; set; }
        public string rvwp_lieferscheinnummer { get; set; }
        public decimal rvwp_versandkosten { get; set; }
        public string guts_nummer { get; set; }
        public byte? rvwp_antwortart { get; set; }
        /// <summary>
        /// This is a decimal here but a decimal? in RetourePosition.
        /// </summary>
        public decimal rvwp_gutscheinwert { get; set; }
        public DateTime? rvwp_kunde_veroeffentlicht_am { get; set; }
        public DateTime? rvwp_kund_benachrichtigt_am { get; set; }
        public bool rvwp_retoure { get; set; }
        public bool rvwp_reklamation { get; set; }
        public string Veroeffentlicher { get; set; }
        public DateTime Veroeffentlichungsdatum { get; set; }
        /// <summary>
        /// A second, nullable rvwp key, listed as the last column of RetListenDefinitionen.
        /// </summary>
        public int? rvwp_key_rvwp_ursprung { get; set; }
        /// <summary>
        /// Not among the list columns, so nothing in the column list fills them; they stand beside
        /// the raw status bytes rvwp_status_kunde and rvwp_status_lieferant.
        /// </summary>
        public string StatusTextKunde { get; set; }
        public string StatusTextLieferant { get; set; }
    }
}
