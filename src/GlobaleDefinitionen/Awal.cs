/*
 * Holds one approval-article row as properties named like its columns. Status is an ElementStatus
 * whose default, IstNeu, makes DatenMapper.Speichere insert a fresh object rather than update it.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An approval article (Auswahl) of a receipt, row of dbo.awal.
    /// </summary>
    public class Awal : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int awal_posnr { get; set; }
        public int awal_bonpos { get; set; }
        public int awal_bonnr { get; set; }
        public int awal_key_kast { get; set; }
        public byte awal_kasse { get; set; }
        public byte awal_mandant { get; set; }
        public int awal_key_fili { get; set; }
        public int awal_posart { get; set; }
        public int awal_key_pers { get; set; }
        public int awal_key_kund { get; set; }
        public int awal_key_agru { get; set; }
        /// <summary>
        /// Variant key and size position are nullable here, so a row without them keeps null
        /// instead of 0.
        /// </summary>
        public byte? awal_key_aaus { get; set; }
        public byte? awal_pos_ref { get; set; }
        public string awal_groesse { get; set; }
        public string awal_anr { get; set; }
        /// <summary>
        /// awal_menge and awal_menge_offen are separate counts, so the open quantity is stored, not
        /// derived.
        /// </summary>
        public int awal_menge { get; set; }
        public decimal awal_vk_soll { get; set; }
        public decimal awal_vk_akt { get; set; }
        public string awal_rabatt { get; set; }
        public decimal? awal_rabatt_bet { get; set; }
        public string awal_redgru { get; set; }
        public DateTime awal_ausgabe_datum { get; set; }
        public DateTime awal_rueckgabe_datum { get; set; }
        /// <summary>
        /// Nullable bool, so the open flag has three states: true, false and unset.
        /// </summary>
        public bool? awal_offen { get; set; }
        public string awal_mahnungsnr { get; set; }
        public short awal_editor { get; set; }
        public DateTime awal_editdat { get; set; }
        public int awal_menge_offen { get; set; }
        /// <summary>
        /// The order and booking references are all nullable, null when the row has none.
        /// </summary>
        public int? awal_bestnr { get; set; }
        public short? awal_best_lfd_nr { get; set; }
        public int? awal_bebw_nummer { get; set; }
        public int? awal_key_blgk { get; set; }
        public string awal_belegnummer { get; set; }
    }
}
