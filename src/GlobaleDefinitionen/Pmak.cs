/*
 * Holds the header of a price campaign: its number and name, the start pmak_von and the optional
 * end pmak_bis, and its branches as one string. It also has flags for what to load and how to show
 * articles, and editing, deletion and closing stamps. Aktionsgrund is the only field besides
 * Status without the pmak_ prefix.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The header of a price campaign, row of dbo.pmak; Aktionsgrund is the text of its campaign code.
    /// </summary>
    public class Pmak : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte pmak_mandant { get; set; }
        public int pmak_key_pmak { get; set; }
        public byte pmak_status { get; set; }
        public int pmak_nummer { get; set; }
        public string pmak_bez { get; set; }
        public DateTime pmak_von { get; set; }
        public DateTime? pmak_bis { get; set; }
        public string pmak_filialen { get; set; }
        public int? pmak_aktionscode { get; set; }
        public string pmak_memo { get; set; }
        public string pmak_filter { get; set; }
        public byte pmak_vk_aenderung { get; set; }
        public bool pmak_deaktivierte_laden { get; set; }
        public bool pmak_ohne_bestand_laden { get; set; }
        public DateTime? pmak_anlagedatum { get; set; }
        /// <summary>
        /// pmak_editor and pmak_editdat are non-nullable, while pmak_deldat and pmak_deleditor are
        /// nullable.
        /// </summary>
        public short pmak_editor { get; set; }
        public DateTime pmak_editdat { get; set; }
        public DateTime? pmak_deldat { get; set; }
        public short? pmak_deleditor { get; set; }
        public bool pmak_filipreise_anlegen { get; set; }
        public bool pmak_alle_umsaetze_anzeigen { get; set; }
        public byte pmak_artikelanzeige_gruppierung { get; set; }
        public bool pmak_taeglich { get; set; }
        /// <summary>
        /// The aq and profitability ranges are pairs of nullable bounds, so either end of a range
        /// may be absent.
        /// </summary>
        public DateTime? pmak_aq_zeitraum_von { get; set; }
        public DateTime? pmak_aq_zeitraum_bis { get; set; }
        public decimal? pmak_aq_von { get; set; }
        public decimal? pmak_aq_bis { get; set; }
        public decimal? pmak_profitability_von { get; set; }
        public decimal? pmak_profitability_bis { get; set; }
        public DateTime? pmak_abgeschlossen_am { get; set; }
        public string Aktionsgrund { get; set; }
    }
}
