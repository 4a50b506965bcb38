/*
 * Holds one reorder setting row plus the joined names, with no behaviour of its own; NosePruefung
 * binds it to Pruefung.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// NOS reorder setting of a supplier, row of dbo.nose, with the supplier and delivery branch
    /// names the list select joins in.
    /// </summary>
    public class Nose : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte nose_mandant { get; set; }
        public int nose_key_lief { get; set; }
        public bool nose_aktiv { get; set; }
        /// <summary>
        /// nose_start_datum always has a value and reads DateTime.MinValue when unset, while
        /// nose_end_datum may be null.
        /// </summary>
        public DateTime nose_start_datum { get; set; }
        public DateTime? nose_end_datum { get; set; }
        public byte nose_artikel_startvorgang { get; set; }
        public bool nose_auswahl_ist_bestand { get; set; }
        public bool nose_dispo_ist_bestand { get; set; }
        public short nose_bestand_tage_bis_lieferung { get; set; }
        public short nose_bestand_tage_lieferverzug { get; set; }
        /// <summary>
        /// A rounding flag plus a byte position; the class does not check that the position is set
        /// only when the flag is.
        /// </summary>
        public bool nose_vpe_aufrunden { get; set; }
        public byte nose_vpe_rundungspos { get; set; }
        /// <summary>
        /// The minimum and maximum order values each have their own flag further down, and nothing
        /// here checks that the minimum stays below the maximum.
        /// </summary>
        public decimal nose_mindestauftragswert { get; set; }
        public decimal nose_maximalauftragswert { get; set; }
        public bool nose_offene_auftraege_nutzen { get; set; }
        public string nose_beig { get; set; }
        public short nose_liefertermin_heute_plus { get; set; }
        public DateTime? nose_datum_letzte_ausfuehrung { get; set; }
        public short nose_editor { get; set; }
        public DateTime nose_editdat { get; set; }
        public DateTime nose_anlagedatum { get; set; }
        public bool nose_auftrag_anlegen_wenn_mindestwert_unterschritten { get; set; }
        public bool nose_auftrag_anlegen_wenn_maximalwert_ueberschritten { get; set; }
        /// <summary>
        /// nose_frequenz is a byte beside seven separate weekday flags, and the class does not tie
        /// them together.
        /// </summary>
        public byte nose_frequenz { get; set; }
        public bool nose_montag { get; set; }
        public bool nose_dienstag { get; set; }
        public bool nose_mittwoch { get; set; }
        public bool nose_donnerstag { get; set; }
        public bool nose_freitag { get; set; }
        public bool nose_samstag { get; set; }
        public bool nose_sonntag { get; set; }
        public bool nose_sortiment_aufrunden { get; set; }
        /// <summary>
        /// A nullable branch key; fili_lieferort_kurz below is its joined short name.
        /// </summary>
        public int? nose_key_fili_lieferort { get; set; }
        public string lief_kurz { get; set; }
        public string lief_ilnummer { get; set; }
        public string fili_lieferort_kurz { get; set; }
    }
}
