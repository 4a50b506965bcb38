/*
 * Holds the header row of an imported article file: its file name, import status, editor and edit
 * date. It also carries counters and value totals over the file's rows. Counts are int and values
 * decimal, none nullable, so an unset figure reads as 0. Status defaults to IstNeu, so a new
 * object is inserted when saved.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An imported article file of a client with its statistics, row of dbo.brik.
    /// </summary>
    public class Brik : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte brik_mandant { get; set; }
        public int brik_key_brik { get; set; }
        public string brik_dateiname { get; set; }
        public byte brik_importstatus { get; set; }
        public int brik_anzahl_datensaetze { get; set; }
        public int brik_anzahl_artikel { get; set; }
        public int brik_anzahl_artikel_plus_groesse { get; set; }
        public int brik_bestand_menge { get; set; }
        /// <summary>
        /// The four stock values are kept apart per price kind: purchase gross and net, sale target
        /// and reduced.
        /// </summary>
        public decimal brik_bestand_ek_brutto_wert { get; set; }
        public decimal brik_bestand_ek_netto_wert { get; set; }
        public decimal brik_bestand_vk_soll_wert { get; set; }
        public decimal brik_bestand_vk_redu_wert { get; set; }
        public int brik_anzahl_hersteller { get; set; }
        public int brik_anzahl_bilder { get; set; }
        /// <summary>
        /// The counters from here on count rows with a particular gap or error, each stored on its
        /// own.
        /// </summary>
        public int brik_anzahl_fehlerhafte_positionen { get; set; }
        public int brik_anzahl_ohne_ek_brutto { get; set; }
        public int brik_anzahl_ohne_vk_soll { get; set; }
        public int brik_anzahl_ohne_hersteller { get; set; }
        public int brik_anzahl_ohne_groesse { get; set; }
        public int brik_anzahl_ohne_wg { get; set; }
        public int brik_anzahl_ohne_saison { get; set; }
        public int brik_anzahl_fehlerhafte_gtins { get; set; }
        public int brik_editor { get; set; }
        public DateTime brik_editdat { get; set; }
        public int brik_anzahl_bereits_erstellte_artikel { get; set; }
    }
}
