/*
 * Holds one position of a supplier order in one branch, with its sizes in Groessen. Menge,
 * Eingangsmenge, EkNetto, EkBrutto and VkWert stay zero until BerechneSummen computes them from
 * Groessen, and they do not follow later changes, so it must run after Groessen is filled or
 * edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a supplier order in a branch with its sizes; BerechneSummen totals the sizes.
    /// </summary>
    public class OrderDetail : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public string bkop_auftragsnr { get; set; }
        public string bkop_auftrag_lief { get; set; }
        public DateTime bkop_bestellt { get; set; }
        public short bpag_lfd_nr { get; set; }
        public byte bpar_statuswe { get; set; }
        public decimal fili_fili { get; set; }
        public string fili_kurz { get; set; }
        public string aaus_lianr { get; set; }
        public string lief_kurz { get; set; }
        public string agru_anr { get; set; }
        public int bpag_key_agru { get; set; }
        public byte bpag_key_aaus { get; set; }
        public DateTime bpar_liefzeit { get; set; }
        public int? bpar_valuta { get; set; }
        public string Bemerkung { get; set; }
        public decimal? lief_edem_empf { get; set; }
        public DateTime? bkop_gedruckt { get; set; }
        public DateTime? gesendet { get; set; }
        public string Kundenbestellung { get; set; }
        public IList<OrderDetailGroessen> Groessen { get; set; }
        public decimal Menge { get; set; }
        public decimal Eingangsmenge { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal VkWert { get; set; }

        /// <summary>
        /// Enumerable.Sum throws when Groessen is null; an empty list gives zero for every total.
        /// </summary>
        public void BerechneSummen()
        {
            Menge = Groessen.Sum(g => g.bpag_menge);
            // A size without a received quantity counts as zero: sizes with 2 and null give 2.
            Eingangsmenge = Groessen.Sum(g => g.bpag_eing_menge ?? 0);
            // Each size's unit price is weighted by its ordered quantity: 3 × 10.00 and 2 × 12.00
            // give EkNetto 54.00.
            EkNetto = Groessen.Sum(g => g.bpag_menge * g.bpag_ek);
            EkBrutto = Groessen.Sum(g => g.bpag_menge * g.bpag_ek_brutto);
            VkWert = Groessen.Sum(g => g.bpag_menge * g.bpag_vk_soll_brutto);
        }
    }
}
