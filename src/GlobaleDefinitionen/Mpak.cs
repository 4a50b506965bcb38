/*
 * A flat campaign header in which nullable fields mark optional dates, bounds and thresholds; it
 * holds no logic, and MpakPruefung binds it to Pruefung.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The header of a marketplace price campaign, row of dbo.mpak.
    /// </summary>
    public class Mpak : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte mpak_mandant { get; set; }
        public int mpak_key_mpak { get; set; }
        public int mpak_nummer { get; set; }
        public byte mpak_status { get; set; }
        public string mpak_bez { get; set; }
        /// <summary>
        /// mpak_von always holds a value and reads DateTime.MinValue when unset; mpak_bis may be
        /// null.
        /// </summary>
        public DateTime mpak_von { get; set; }
        public DateTime? mpak_bis { get; set; }
        public string mpak_memo { get; set; }
        public string mpak_filter { get; set; }
        public byte mpak_vk_aenderung { get; set; }
        public bool mpak_ohne_bestand_laden { get; set; }
        public DateTime? mpak_anlagedatum { get; set; }
        public DateTime? mpak_uebernahmedatum { get; set; }
        public bool mpak_alle_umsaetze_anzeigen { get; set; }
        public bool mpak_alle_marktplaetze_anzeigen { get; set; }
        /// <summary>
        /// The range filters come as nullable von and bis pairs, so either bound can be null
        /// independently of the other.
        /// </summary>
        public decimal? mpak_aq_von { get; set; }
        public decimal? mpak_aq_bis { get; set; }
        public decimal? mpak_profitability_von { get; set; }
        public decimal? mpak_profitability_bis { get; set; }
        public decimal? mpak_retourenquote_von { get; set; }
        public decimal? mpak_retourenquote_bis { get; set; }
        public byte? mpak_nos { get; set; }
        public bool mpak_aktive_artikel_in_mapl { get; set; }
        public decimal? mpak_vk_akt_von { get; set; }
        public decimal? mpak_vk_akt_bis { get; set; }
        public int mpak_maxbestand { get; set; }
        public short mpak_editor { get; set; }
        public DateTime mpak_editdat { get; set; }
        /// <summary>
        /// The deletion date and deletion editor are nullable, while mpak_editor and mpak_editdat
        /// always hold a value.
        /// </summary>
        public DateTime? mpak_deldat { get; set; }
        public short? mpak_deleditor { get; set; }
        public string mpak_sortierung { get; set; }
        /// <summary>
        /// The price change thresholds and their since dates form nullable pairs, one for EK netto
        /// and one for VK soll.
        /// </summary>
        public decimal? mpak_ek_netto_aenderung_groesser { get; set; }
        public decimal? mpak_vk_soll_aenderung_groesser { get; set; }
        public DateTime? mpak_ek_netto_aenderung_seit { get; set; }
        public DateTime? mpak_vk_soll_aenderung_seit { get; set; }
        public DateTime? mpak_zeitraum_von { get; set; }
        public DateTime? mpak_zeitraum_bis { get; set; }
        public DateTime? mpak_uebernahme_von { get; set; }
        public DateTime? mpak_uebernahme_bis { get; set; }
    }
}
