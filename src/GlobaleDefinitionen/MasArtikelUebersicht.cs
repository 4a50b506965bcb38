/*
 * Holds one overview row as flat properties named table_column, so a code such as aaus_farbe sits
 * beside its description farb_bez. Nothing here computes or checks a value, and apart from the
 * BoolWert attributes every value is set through its setter. The yes/no attributes are BoolWert
 * objects created with the row and exposed read-only. MasListenDefinitionen turns chosen field
 * names into columns: its _TabelleVon maps a prefixed name like these to a table, while the
 * unprefixed figures and the SucheAnzeigeText fields map to none.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of the article overview: the columns the user chose, their display texts (key and
    /// description) and the stock, price and online figures.
    /// </summary>
    public class MasArtikelUebersicht : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// Together with agru_key_agru this identifies the variant; MasListenDefinitionen always
        /// selects both, as columns 1 and 2, whatever the settings hold.
        /// </summary>
        public byte aaus_key_aaus { get; set; }
        /// <summary>
        /// The client number is a byte, the same width as mand_mandant in Mand.
        /// </summary>
        public byte agru_mandant { get; set; }
        public int agru_key_agru { get; set; }
        public string agru_anr { get; set; }
        public string agru_libez { get; set; }
        public string aaus_lianr { get; set; }
        /// <summary>
        /// Supplier key and short name; the _bevorzugt pair below holds the same for the preferred
        /// supplier, and as plain ints, unfilled keys read 0.
        /// </summary>
        public int lief_lief { get; set; }
        public string lief_kurz { get; set; }
        public int lief_lief_bevorzugt { get; set; }
        public string lief_kurz_bevorzugt { get; set; }
        public string aaus_bild_name { get; set; }
        /// <summary>
        /// Code and description come in pairs, here aaus_farbe with farb_bez; _TabelleVon gives
        /// aaus for the first and farb for the second, so showing both needs two tables.
        /// </summary>
        public string aaus_farbe { get; set; }
        public string farb_bez { get; set; }
        public string aaus_weite { get; set; }
        public string weit_bez { get; set; }
        public string agru_trademark { get; set; }
        public string trmk_bez { get; set; }
        public string agru_warengrp { get; set; }
        public string wgru_bez { get; set; }
        public string agru_fkat { get; set; }
        public string fkat_bez { get; set; }
        public string agru_ferl { get; set; }
        public string ferl_bez { get; set; }
        public string agru_fhpt { get; set; }
        public string fhpt_bez { get; set; }
        public string agru_funt { get; set; }
        public string funt_bez { get; set; }
        /// <summary>
        /// agru_key_saison is a short while sais_saison is a byte, so they are distinct fields of
        /// different width.
        /// </summary>
        public short agru_key_saison { get; set; }
        public byte sais_saison { get; set; }
        public string sais_bez { get; set; }
        public byte agru_jzkz { get; set; }
        public string agru_branche { get; set; }
        public string bran_bez { get; set; }
        public int agru_valuta { get; set; }
        public string agru_risiko { get; set; }
        public string risi_bez { get; set; }
        public string agru_ursprungsland { get; set; }
        public string liso_land_bez { get; set; }
        public string aaus_matr { get; set; }
        public string matr_bez { get; set; }
        public string aaus_form { get; set; }
        public string form_bez { get; set; }
        public string aaus_absa { get; set; }
        public string absa_bez { get; set; }
        public string agru_erlebnis { get; set; }
        public string erle_bez { get; set; }
        public string aaus_sohle { get; set; }
        public string sohl_bez { get; set; }
        public string aaus_futter { get; set; }
        public string futt_bez { get; set; }
        /// <summary>
        /// The location number is an int, held beside the code aaus_lagerplatz and its description
        /// lage_bez.
        /// </summary>
        public int aaus_lagernum { get; set; }
        public string aaus_lagerplatz { get; set; }
        public string lage_bez { get; set; }
        /// <summary>
        /// _TabelleVon maps attr_farb_bez to attr, not farb, because only the lowercase text before
        /// the first underscore counts.
        /// </summary>
        public string attr_farb_bez { get; set; }
        public string attr_matr_bez { get; set; }
        /// <summary>
        /// Nullable, so a missing value stays null, whereas the non-nullable int fields read 0 when
        /// unset.
        /// </summary>
        public int? attr_geschlecht { get; set; }
        public string ages_bez { get; set; }
        public decimal? aaus_abschlag { get; set; }
        /// <summary>
        /// Each nullable attr_key_ field has a code and description pair further down and a
        /// SucheAnzeigeText, for example attr_key_ofar with ofar_ofar, ofar_bez and
        /// OfarSucheAnzeigeText.
        /// </summary>
        public int? attr_key_anla { get; set; }
        public decimal? attr_bild_id { get; set; }
        public string attr_vland { get; set; }
        public int? attr_key_brei { get; set; }
        public int? attr_key_einl { get; set; }
        public int? attr_key_hoch { get; set; }
        /// <summary>
        /// The article's own supplier keys are held apart from lief_lief and lief_lief_bevorzugt
        /// above; nothing in this class keeps the two pairs equal.
        /// </summary>
        public int agru_key_lief { get; set; }
        public int agru_key_lief_bevorzugt { get; set; }
        public string attr_noei_eigenschaft { get; set; }
        public int? attr_key_ofar { get; set; }
        public int? attr_key_okat { get; set; }
        public int? attr_key_omat { get; set; }
        public int? attr_key_tief { get; set; }
        public int? attr_key_wass { get; set; }
        public int? attr_key_naen { get; set; }
        public int? attr_key_nama { get; set; }
        public int? attr_key_napl { get; set; }
        public int? attr_key_napr { get; set; }
        public int? attr_key_nave { get; set; }
        public int? attr_key_kond { get; set; }
        public int? attr_key_stkz { get; set; }
        public int? attr_key_serv { get; set; }
        public int? attr_key_vart { get; set; }
        public string agru_memo { get; set; }
        public int agru_matchcode { get; set; }
        /// <summary>
        /// These price and quantity figures contain no underscore, so a setting naming one, such as
        /// EkNetto, gets a null table from _TabelleVon and joins nothing.
        /// </summary>
        public decimal EkBrutto { get; set; }
        public decimal EkNetto { get; set; }
        public decimal VkSoll { get; set; }
        public decimal VkRedu { get; set; }
        public decimal VkEmpf { get; set; }
        public int Dispo { get; set; }
        public int Umsatz { get; set; }
        public int Bestand { get; set; }
        /// <summary>
        /// The vers code sits on the attribute side: _TabelleVon maps attr_vers_vers to attr, while
        /// its description vers_bez maps to vers.
        /// </summary>
        public string attr_vers_vers { get; set; }
        public string vers_bez { get; set; }
        public string ofar_ofar { get; set; }
        public string ofar_bez { get; set; }
        public string okat_okat { get; set; }
        public string okat_bez { get; set; }
        public string omat_omat { get; set; }
        public string omat_bez { get; set; }
        public string anla_anla { get; set; }
        public string anla_bez { get; set; }
        public string brei_brei { get; set; }
        public string brei_bez { get; set; }
        public string einl_einl { get; set; }
        public string einl_bez { get; set; }
        public string hoch_hoch { get; set; }
        public string hoch_bez { get; set; }
        public string tief_tief { get; set; }
        public string tief_bez { get; set; }
        public string wass_wass { get; set; }
        public string wass_bez { get; set; }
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
        public string kond_kond { get; set; }
        public string kond_bez { get; set; }
        public string stkz_stkz { get; set; }
        public string stkz_bez { get; set; }
        public string serv_serv { get; set; }
        public string serv_bez { get; set; }
        public string vart_vart { get; set; }
        public string vart_bez { get; set; }
        public int UmsatzPlus { get; set; }
        public decimal lief_mbw { get; set; }
        public string attr_vertriebsstatus { get; set; }
        public string attr_werbemittel { get; set; }
        public short attr_lieferzeit { get; set; }
        public short attr_bestand_demo { get; set; }
        public string attr_vedes_lieferantenanr { get; set; }
        public string attr_ek_abwicklung { get; set; }
        public string attr_masse { get; set; }
        /// <summary>
        /// BoolWert properties have no setter and are created with the row, so they are never null
        /// from this class and each row owns its own instances; a mapper must change the existing
        /// object rather than assign a new one.
        /// </summary>
        public BoolWert attr_oss { get; } = new BoolWert();
        public BoolWert attr_zugabe { get; } = new BoolWert();
        public BoolWert aaus_onlineartikel { get; } = new BoolWert();
        public BoolWert agru_schaufensterartikel { get; } = new BoolWert();
        public BoolWert attr_export_schuhe24 { get; } = new BoolWert();
        public BoolWert attr_export_shopfair24 { get; } = new BoolWert();
        public BoolWert attr_wasserdicht { get; } = new BoolWert();
        public BoolWert attr_wechselfussbett { get; } = new BoolWert();
        public BoolWert attr_ohne_bestand { get; } = new BoolWert();
        public BoolWert attr_festpreis { get; } = new BoolWert();
        public BoolWert attr_kein_etikett { get; } = new BoolWert();
        public BoolWert attr_sortiert { get; } = new BoolWert();
        public BoolWert attr_werbeartikel { get; } = new BoolWert();
        public BoolWert attr_grosshandel { get; } = new BoolWert();
        public BoolWert attr_kassen_service { get; } = new BoolWert();
        /// <summary>
        /// These display texts contain no underscore, so _TabelleVon maps none of them to a table
        /// and a column choosing one joins nothing.
        /// </summary>
        public string FkatSucheAnzeigeText { get; set; }
        public string FerlSucheAnzeigeText { get; set; }
        public string FhptSucheAnzeigeText { get; set; }
        public string FuntSucheAnzeigeText { get; set; }
        public string TrmkSucheAnzeigeText { get; set; }
        public string RisiSucheAnzeigeText { get; set; }
        public string BranSucheAnzeigeText { get; set; }
        public string ErleSucheAnzeigeText { get; set; }
        public string WgruSucheAnzeigeText { get; set; }
        public string AbsaSucheAnzeigeText { get; set; }
        public string FarbSucheAnzeigeText { get; set; }
        public string FormSucheAnzeigeText { get; set; }
        public string FuttSucheAnzeigeText { get; set; }
        public string LageSucheAnzeigeText { get; set; }
        public string MatrSucheAnzeigeText { get; set; }
        public string SohlSucheAnzeigeText { get; set; }
        public string WeitSucheAnzeigeText { get; set; }
        public string AgesSucheAnzeigeText { get; set; }
        public string LiefSucheAnzeigeText { get; set; }
        public string LiefBevorzugtSucheAnzeigeText { get; set; }
        public string SaisSucheAnzeigeText { get; set; }
        public string AnlaSucheAnzeigeText { get; set; }
        public string BreiSucheAnzeigeText { get; set; }
        public string EinlSucheAnzeigeText { get; set; }
        public string HochSucheAnzeigeText { get; set; }
        public string OfarSucheAnzeigeText { get; set; }
        public string OkatSucheAnzeigeText { get; set; }
        public string OmatSucheAnzeigeText { get; set; }
        public string TiefSucheAnzeigeText { get; set; }
        public string WassSucheAnzeigeText { get; set; }
        public string VersSucheAnzeigeText { get; set; }
        public string NaenSucheAnzeigeText { get; set; }
        public string NamaSucheAnzeigeText { get; set; }
        public string NaplSucheAnzeigeText { get; set; }
        public string NaprSucheAnzeigeText { get; set; }
        public string NaveSucheAnzeigeText { get; set; }
        public string KondSucheAnzeigeText { get; set; }
        public string StkzSucheAnzeigeText { get; set; }
        public string ServSucheAnzeigeText { get; set; }
        public string VartSucheAnzeigeText { get; set; }
        /// <summary>
        /// It pairs with agru_ursprungsland and liso_land_bez and is the only display text here not
        /// named after a table prefix.
        /// </summary>
        public string LandIsoSucheAnzeigeText { get; set; }
        /// <summary>
        /// OnlineRetourenquote is a decimal and the sale and return counts are ints; none of the
        /// three is derived inside this class.
        /// </summary>
        public decimal OnlineRetourenquote { get; set; }
        public int OnlineVerkauf { get; set; }
        public int OnlineRuecknahme { get; set; }
    }
}
