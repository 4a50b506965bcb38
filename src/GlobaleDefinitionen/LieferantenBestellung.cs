/*
 * Holds one supplier order: its bkop header, the supplier's lief data, summed quantities and
 * purchase and sale values, a discount, minimum checks and the text of linked customer orders. The
 * class only carries values, and LieferantenBestellungDetails extends it with one position's sizes
 * and branch.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A supplier order with its totals, discount, minimum checks and linked customer orders.
    /// </summary>
    public class LieferantenBestellung : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int bkop_bestnr { get; set; }
        public string bkop_Auftragsnr { get; set; }
        public DateTime bkop_bestellt { get; set; }
        public DateTime? bkop_gedruckt { get; set; }
        public byte bkop_statusWE { get; set; }
        public string bkop_auftrag_lief { get; set; }
        public string bkop_beig { get; set; }
        public byte? bkop_art_edi { get; set; }
        public string sais_bez { get; set; }
        public int bkop_key_lief { get; set; }
        public string lief_kurz { get; set; }
        public string lief_ek_abwicklung { get; set; }
        public string bkop_memo { get; set; }
        public decimal Menge { get; set; }
        public decimal Ek_brutto { get; set; }
        public decimal EK_Netto { get; set; }
        public decimal EK_Kosten { get; set; }
        public decimal VK_Wert { get; set; }
        public decimal lief_mbw { get; set; }
        /// <summary>
        /// DiffMbw sits beside lief_mbw and, like MBW and MBM, is filled from outside; nothing here
        /// computes them.
        /// </summary>
        public decimal DiffMbw { get; set; }
        public decimal MengeOffen { get; set; }
        public int AnzahlArtikel { get; set; }
        public decimal? lief_edem_empf { get; set; }
        public bool lief_edi_abrufart { get; set; }
        public int? lief_key_mkto_abruf { get; set; }
        public int? lief_key_mkto_versand { get; set; }
        /// <summary>
        /// Nullable, like bkop_gedruckt and the EDI fields, so these may be absent on a row.
        /// </summary>
        public DateTime? gesendet { get; set; }
        public DateTime Liefertermin1 { get; set; }
        public DateTime bkop_editdat { get; set; }
        public decimal Rabatt { get; set; }
        public bool MBM { get; set; }
        public bool MBW { get; set; }
        public string fili_kurz { get; set; }
        /// <summary>
        /// The order value bounds from nose, carried beside the supplier's own lief_mbw.
        /// </summary>
        public decimal nose_mindestauftragswert { get; set; }
        public decimal nose_maximalauftragswert { get; set; }
        public string Kunde { get; set; }
        /// <summary>
        /// Kept beside Kunde as ready-made display text.
        /// </summary>
        public string AnzeigeTextFuerKundenbestellung { get; set; }
    }
}
