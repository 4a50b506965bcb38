/*
 * Holds one row of an imported article file as column-named properties. These are manufacturer
 * data, prices, size, descriptive attributes, flags, and import results such as an error text and
 * status. Many attributes come as a code and a text pair, e.g. brie_farb_farbe with brie_farb_bez.
 * The nullable types mark values an import may leave empty. Status defaults to IstNeu, so
 * DatenMapper.Speichere inserts a new object.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of an imported article file, row of dbo.brie.
    /// </summary>
    public class Brie : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte brie_mandant { get; set; }
        public int brie_key_brie { get; set; }
        public decimal? brie_hersteller_nr { get; set; }
        public string brie_hersteller_bez { get; set; }
        public string brie_hersteller_gln { get; set; }
        public string brie_anr { get; set; }
        public string brie_hersteller_anr { get; set; }
        public string brie_vedes_anr { get; set; }
        public string brie_modell { get; set; }
        public string brie_gg { get; set; }
        /// <summary>
        /// brie_ek_brutto is the only non-nullable price, so a missing gross purchase price reads
        /// as 0, while the other prices stay null.
        /// </summary>
        public decimal brie_ek_brutto { get; set; }
        public decimal? brie_ek_netto { get; set; }
        public decimal? brie_vk_soll { get; set; }
        public decimal? brie_vk_redu { get; set; }
        public decimal? brie_uvp { get; set; }
        public decimal? brie_mwst_proz { get; set; }
        public string brie_warengrp { get; set; }
        public string brie_bildname { get; set; }
        public int? brie_matchcode { get; set; }
        public string brie_groesse { get; set; }
        public string brie_grps_druck { get; set; }
        public int? brie_grps_int_pos { get; set; }
        public string brie_hersteller_gtin { get; set; }
        public string brie_etikettenbarcode { get; set; }
        public decimal? brie_bestand { get; set; }
        /// <summary>
        /// From here to brie_farb_bez each attribute is a code followed by its text.
        /// </summary>
        public string brie_weit_weite { get; set; }
        public string brie_weit_bez { get; set; }
        public string brie_erle_erlebnis { get; set; }
        public string brie_erle_bez { get; set; }
        public string brie_absa_absa { get; set; }
        public string brie_absa_bez { get; set; }
        public string brie_form_form { get; set; }
        public string brie_form_bez { get; set; }
        public string brie_sohl_sohle { get; set; }
        public string brie_sohl_bez { get; set; }
        public string brie_futt_futter { get; set; }
        public string brie_futt_bez { get; set; }
        public string brie_matr_matr { get; set; }
        public string brie_matr_bez { get; set; }
        public string brie_farb_farbe { get; set; }
        public string brie_farb_bez { get; set; }
        /// <summary>
        /// The season is held three ways, as a nullable key, a nullable decimal and, further down,
        /// a name.
        /// </summary>
        public int? brie_key_saison { get; set; }
        public decimal? brie_sais_sais { get; set; }
        public string brie_original_fabbez { get; set; }
        public string brie_original_matrbez { get; set; }
        public string brie_trmk_trademark { get; set; }
        public string brie_trmk_bez { get; set; }
        /// <summary>
        /// Stock mark and condition each carry a nullable key plus code and text.
        /// </summary>
        public int? brie_key_stkz { get; set; }
        public string brie_stkz_stkz { get; set; }
        public string brie_stkz_bez { get; set; }
        public int? brie_key_kond { get; set; }
        public string brie_kond_kond { get; set; }
        public string brie_kond_bez { get; set; }
        /// <summary>
        /// These flags are non-nullable and read false unless set.
        /// </summary>
        public bool brie_festpreis { get; set; }
        public bool brie_kein_etikett { get; set; }
        public bool brie_sortiert { get; set; }
        public decimal? brie_min_bestellwert { get; set; }
        public int? brie_min_bestellmenge { get; set; }
        public string brie_bemerkung { get; set; }
        public string brie_ek_abwicklung { get; set; }
        public string brie_shoptext { get; set; }
        public bool brie_onlineartikel { get; set; }
        public string brie_etiketten_typ { get; set; }
        public string brie_werbemittel { get; set; }
        public int? brie_key_serv { get; set; }
        public string brie_serv_bez { get; set; }
        /// <summary>
        /// brie_fehlermeldung and brie_importstatus keep the import result for this row.
        /// </summary>
        public string brie_fehlermeldung { get; set; }
        public byte brie_importstatus { get; set; }
        /// <summary>
        /// The article, variant, supplier and position keys are non-nullable, so a row not yet
        /// matched holds 0 in them.
        /// </summary>
        public int brie_key_agru { get; set; }
        public byte brie_key_aaus { get; set; }
        public int brie_key_lief { get; set; }
        public byte brie_pos_ref { get; set; }
        public int brie_editor { get; set; }
        public DateTime brie_editdat { get; set; }
        /// <summary>
        /// brie_originalzeile keeps the raw line as read from the file.
        /// </summary>
        public string brie_originalzeile { get; set; }
        public int brie_key_brik { get; set; }
        public decimal? brie_filiale { get; set; }
        public byte? brie_fedasherkunft { get; set; }
        public string brie_fedasrefgg { get; set; }
        public string brie_serv_serv { get; set; }
        public string brie_saisonname { get; set; }
    }
}
