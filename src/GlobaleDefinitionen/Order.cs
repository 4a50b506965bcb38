/*
 * Holds the header of one supplier order (the bkop_ fields) with the texts of its beig, season and
 * supplier. Beside these it has totals in menge, ek_brutto, ek_netto, vk_wert and mengeOffen, two
 * delivery dates and two branch values.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A supplier order with its totals, delivery dates and branches.
    /// </summary>
    public class Order : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int bkop_bestnr { get; set; }
        public string bkop_auftragsnr { get; set; }
        public int bkop_key_lief { get; set; }
        public DateTime bkop_bestellt { get; set; }
        public DateTime? bkop_gedruckt { get; set; }
        public byte bkop_statusbest { get; set; }
        public byte bkop_statuswe { get; set; }
        public string bkop_auftrag_lief { get; set; }
        public string bkop_beig { get; set; }
        public string beig_bez { get; set; }
        public byte sais_saison { get; set; }
        public string sais_bez { get; set; }
        public decimal lief_lief { get; set; }
        public string lief_kurz { get; set; }
        public string bkop_memo { get; set; }
        public decimal menge { get; set; }
        public decimal ek_brutto { get; set; }
        public decimal ek_netto { get; set; }
        public decimal vk_wert { get; set; }
        public decimal mengeOffen { get; set; }
        public int art { get; set; }
        public decimal? lief_edem_empf { get; set; }
        public decimal? lief_edem_abse { get; set; }
        public DateTime? gesendet { get; set; }
        /// <summary>
        /// Unlike bkop_gedruckt and gesendet, the two delivery dates are not nullable, so one that
        /// the reader leaves unset holds DateTime.MinValue rather than null.
        /// </summary>
        public DateTime liefertermin1 { get; set; }
        public DateTime liefertermin2 { get; set; }
        public decimal anFiliale1 { get; set; }
        public decimal anFiliale2 { get; set; }
    }
}
