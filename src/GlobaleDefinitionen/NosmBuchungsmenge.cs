/*
 * Carries the stock and price figures of one branch (FiliKey) and size position (PosRef). The
 * abes_, arek_ and arvk_ fields share their names with the columns that NosmListenDefinitionen
 * always selects, while Bestand, Dispos and Offen are whole-number counts beside the decimal
 * abes_m_ values.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// Stock of one branch and size position of a NOS article.
    /// </summary>
    public class NosmBuchungsmenge
    {
        public int abes_min_best { get; set; }
        public int abes_max_best { get; set; }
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
        public int Bestand { get; set; }
        public int FiliKey { get; set; }
        public byte PosRef { get; set; }
        public int Dispos { get; set; }
        public int Offen { get; set; }
    }
}
