/*
 * Holds one variant and branch row with its per-size Buchungsmengen. BerechneSummen folds those
 * into four stored int totals, which go stale if Buchungsmengen changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article variant of a branch in the NOS selection, with one Buchungsmenge per size
    /// position and the sums over them.
    /// </summary>
    public class NosmArtikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int abes_key_agru { get; set; }
        public byte abes_key_aaus { get; set; }
        public int abes_key_fili { get; set; }
        public byte abes_pos_ref { get; set; }
        public decimal? abes_min_best { get; set; }
        public decimal? abes_max_best { get; set; }
        public decimal abes_m_bestand { get; set; }
        public decimal abes_m_dispo { get; set; }
        public decimal abes_m_eingang { get; set; }
        public decimal abes_m_bestellt { get; set; }
        public decimal arek_netto { get; set; }
        public decimal arek_brutto { get; set; }
        public decimal arvk_vk_akt { get; set; }
        public decimal arvk_vk_soll { get; set; }
        public decimal arek_ek_lief { get; set; }
        public decimal arek_kurs { get; set; }
        public int Dispos { get; set; }
        public string agru_anr { get; set; }
        public string lief_kurz { get; set; }
        public string BevorzugterLieferant { get; set; }
        public string fili_kurz { get; set; }
        public DateTime? LetzterVerkauf { get; set; }
        public DateTime? NaechsterLiefertermin { get; set; }
        public int? UmsatzAj { get; set; }
        public int? UmsatzVj { get; set; }
        public int? UmsatzVVj { get; set; }
        public IList<NosmBuchungsmenge> Buchungsmengen { get; set; }
        /// <summary>
        /// Only BerechneSummen writes these, and they read 0 until it runs.
        /// </summary>
        public int SummeMindestbestand { get; private set; }
        public int SummeMaximalbestand { get; private set; }
        public int SummeBestand { get; private set; }
        public int SummeOffen { get; private set; }

        /// <summary>
        /// Each sum adds one int per Buchungsmenge: Bestand values of 3 and 4 give a SummeBestand
        /// of 7, an empty list gives 0, and a null Buchungsmengen makes Sum throw
        /// ArgumentNullException.
        /// </summary>
        public void BerechneSummen()
        {
            // Enumerable.Sum over int is checked, so a total past int.MaxValue throws
            // OverflowException; the article's own decimal? abes_min_best plays no part in these
            // sums.
            SummeMindestbestand = Buchungsmengen.Sum(x => x.abes_min_best);
            SummeMaximalbestand = Buchungsmengen.Sum(x => x.abes_max_best);
            SummeBestand = Buchungsmengen.Sum(x => x.Bestand);
            SummeOffen = Buchungsmengen.Sum(x => x.Offen);
        }
    }
}
