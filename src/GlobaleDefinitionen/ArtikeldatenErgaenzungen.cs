/*
 * Carries display texts for an article: descriptions of its lookup values, mostly as *_bez strings
 * and some as code-and-description pairs, supplier numbers and short names for the lief,
 * lief_bevorzugt, lief_gh and lief_herst roles, and price summaries in the weitere_* strings. It
 * is used as Artikeldaten.Weitere and computes nothing; every value has to be filled in from
 * outside.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// The descriptions of an article's lookup values and its price summaries.
    /// </summary>
    public class ArtikeldatenErgaenzungen
    {
        /// <summary>
        /// For these lookups only the description is kept; the codes they describe are not part of
        /// this class.
        /// </summary>
        public string farb_bez { get; set; }
        public string sais_bez { get; set; }
        public string matr_bez { get; set; }
        public string form_bez { get; set; }
        public string absa_bez { get; set; }
        public string sohl_bez { get; set; }
        public string futt_bez { get; set; }
        public string grga_bez { get; set; }
        /// <summary>
        /// lief_lief is a decimal supplier number, distinct from an int key such as
        /// lief_bevorzugt_key_lief; do not compare the two.
        /// </summary>
        public decimal lief_lief { get; set; }
        public string lief_kurz { get; set; }
        /// <summary>
        /// Unlike lief_lief, lief_mbw is nullable, so an absent value stays null rather than 0.
        /// </summary>
        public decimal? lief_mbw { get; set; }
        public string lief_waer { get; set; }
        /// <summary>
        /// Only this nullable key can show that no preferred supplier is set; lief_bevorzugt_lief
        /// is a non-nullable decimal and keeps its default of 0 unless assigned.
        /// </summary>
        public int? lief_bevorzugt_key_lief { get; set; }
        public decimal lief_bevorzugt_lief { get; set; }
        public string lief_bevorzugt_kurz { get; set; }
        public decimal? lief_bevorzugt_mbw { get; set; }
        public decimal lief_gh_lief { get; set; }
        public string lief_gh_kurz { get; set; }
        public decimal lief_herst_lief { get; set; }
        public string lief_herst_kurz { get; set; }
        public string lief_ilnummer { get; set; }
        public string wgru_bez { get; set; }
        public string weit_bez { get; set; }
        public string risi_bez { get; set; }
        public string erle_bez { get; set; }
        public string lage_bez { get; set; }
        public string jzkz_bez { get; set; }
        public string bran_bez { get; set; }
        public string trmk_bez { get; set; }
        public string fkat_bez { get; set; }
        public string ferl_bez { get; set; }
        public string fhpt_bez { get; set; }
        public string funt_bez { get; set; }
        public string noei_bez { get; set; }
        /// <summary>
        /// sais_saison is a byte, matching Agru.agru_sais_saison, unlike the string descriptions
        /// around it.
        /// </summary>
        public byte sais_saison { get; set; }
        public string ftext_bez { get; set; }
        public string ages_bez { get; set; }
        /// <summary>
        /// From here, names repeated as xxx_xxx and xxx_bez hold a code and its description side by
        /// side, both as strings.
        /// </summary>
        public string anla_anla { get; set; }
        public string anla_bez { get; set; }
        public string brei_brei { get; set; }
        public string brei_bez { get; set; }
        public string einl_einl { get; set; }
        public string einl_bez { get; set; }
        public string hoch_hoch { get; set; }
        public string hoch_bez { get; set; }
        public string ofar_ofar { get; set; }
        public string ofar_bez { get; set; }
        public string okat_okat { get; set; }
        public string okat_bez { get; set; }
        public string omat_omat { get; set; }
        public string omat_bez { get; set; }
        public string tief_tief { get; set; }
        public string tief_bez { get; set; }
        public string wass_wass { get; set; }
        public string wass_bez { get; set; }
        public string vers_bez { get; set; }
        public string naen_naen { get; set; }
        public string naen_bez { get; set; }
        public string nama_nama { get; set; }
        public string nama_bez { get; set; }
        public string napl_napl { get; set; }
        public string napl_bez { get; set; }
        public string napr_napr { get; set; }
        public string napr_bez { get; set; }
        public string nave_nave { get; set; }
        public string nave_bez { get; set; }
        public string stkz_stkz { get; set; }
        public string stkz_bez { get; set; }
        public string kond_kond { get; set; }
        public string kond_bez { get; set; }
        public string serv_serv { get; set; }
        public string serv_bez { get; set; }
        public string vart_vart { get; set; }
        public string vart_bez { get; set; }
        public string land_iso { get; set; }
        public string land_bez { get; set; }
        /// <summary>
        /// The weitere_* properties hold price summaries as strings, so any calculation on them
        /// needs parsing first.
        /// </summary>
        public string weitere_ek_br_ek_ne_vk_akt { get; set; }
        public string weitere_ek_ne_vk_akt_kalk { get; set; }
        public string weitere_vk_s_vk_r_vk_e { get; set; }
        public string weitere_ek_ne_vk_s_af_ne { get; set; }
        public string weitere_ek_br_vk_s_af_br { get; set; }
        public string weitere_Preisspruenge { get; set; }
        public string weitere_Filialpreise { get; set; }
    }
}
