-- Tables of the data-access layer, as the statements in src/ use them (SQL Server, T-SQL).

CREATE TABLE dbo.afsg (
    afsg_pos_ref tinyint NOT NULL,
    afsg_Sortiment smallint NOT NULL,
    afsg_key_aaus tinyint NOT NULL,
    afsg_key_agru int NOT NULL,
    afsg_mandant tinyint NOT NULL,
    afsg_Menge int NOT NULL,
    afsg_editor smallint NOT NULL,
    afsg_Editdat datetime NOT NULL,
    afsg_ek_brutto decimal(18, 2) NULL,
    afsg_EK_Lief decimal(18, 2) NULL,
    afsg_ek_waehr varchar(3) NULL
)

CREATE TABLE dbo.afsk (
    afsk_Sortiment smallint NOT NULL,
    afsk_key_aaus tinyint NOT NULL,
    afsk_key_agru int NOT NULL,
    afsk_mandant tinyint NOT NULL,
    afsk_Bez varchar(30) NULL,
    afsk_Menge int NOT NULL,
    afsk_editor smallint NOT NULL,
    afsk_Editdat datetime NOT NULL,
    afsk_EANNr varchar(13) NULL
)

CREATE TABLE dbo.fges (
    fges_mandant tinyint NOT NULL,
    fges_fedas varchar(20) NOT NULL,
    fges_bez varchar(60) NULL,
    fges_geschlecht int NOT NULL,
    fges_editor smallint NOT NULL,
    fges_editdat datetime NOT NULL
)

CREATE TABLE dbo.fwgr (
    fwgr_mandant tinyint NOT NULL,
    fwgr_fedas varchar(20) NOT NULL,
    fwgr_warengrp varchar(20) NULL,
    fwgr_editor smallint NOT NULL,
    fwgr_editdat datetime NOT NULL
)

CREATE TABLE dbo.shag (
    shag_key_aaus tinyint NOT NULL,
    shag_key_agru int NOT NULL,
    shag_mandant tinyint NOT NULL,
    shag_Bild_count tinyint NOT NULL,
    shag_shop_list varchar(255) NULL,
    shag_Memo varchar(max) NULL,
    shag_editor smallint NOT NULL,
    shag_Editdat datetime NOT NULL
)

CREATE TABLE dbo.shbi (
    shbi_Bildnr tinyint NOT NULL,
    shbi_key_aaus tinyint NOT NULL,
    shbi_key_agru int NOT NULL,
    shbi_key_shop smallint NOT NULL,
    shbi_mandant tinyint NOT NULL,
    shbi_Rang tinyint NOT NULL,
    shbi_Bildname varchar(255) NULL,
    shbi_editor smallint NOT NULL,
    shbi_Editdat datetime NOT NULL
)

CREATE TABLE dbo.dkar (
    dkar_jobnr int NOT NULL,
    dkar_key_aaus tinyint NOT NULL,
    dkar_mandant tinyint NOT NULL,
    dkar_key_agru int NOT NULL,
    dkar_bild varbinary(max) NULL,
    dkar_editor smallint NOT NULL,
    dkar_editdat datetime NOT NULL
)

CREATE TABLE dbo.imda (
    imda_Satznr int NOT NULL,
    imda_ImportNr int NOT NULL,
    imda_Importtyp tinyint NOT NULL,
    imda_mandant tinyint NOT NULL,
    imda_Daten varchar(max) NULL,
    imda_Status tinyint NOT NULL,
    imda_editor smallint NOT NULL,
    imda_editdat datetime NOT NULL,
    imda_bkor_nummer int NULL
)

CREATE TABLE dbo.impr (
    impr_fehler_nr int NOT NULL,
    impr_ImpExp_Nr int NOT NULL,
    impr_typ tinyint NOT NULL,
    impr_kasse tinyint NOT NULL,
    impr_mandant tinyint NOT NULL,
    impr_key_fili int NOT NULL,
    impr_status varchar(10) NULL,
    impr_tabelle varchar(30) NULL,
    impr_memo varchar(max) NULL,
    impr_datum datetime NOT NULL,
    impr_key_table varchar(50) NULL,
    impr_Bearbeitet tinyint NULL,
    impr_XML varchar(max) NULL
)

CREATE TABLE dbo.fsor (
    fsor_mandant tinyint NOT NULL,
    fsor_editor smallint NOT NULL,
    fsor_position tinyint NOT NULL,
    fsor_bez varchar(50) NULL,
    fsor_mengen varchar(max) NULL,
    fsor_favorit bit NOT NULL,
    fsor_editdat datetime NOT NULL
)

CREATE TABLE dbo.brik (
    brik_mandant tinyint NOT NULL,
    brik_key_brik int IDENTITY(1,1) NOT NULL,
    brik_dateiname varchar(255) NULL,
    brik_importstatus tinyint NULL,
    brik_anzahl_datensaetze int NULL,
    brik_anzahl_artikel int NULL,
    brik_anzahl_artikel_plus_groesse int NULL,
    brik_bestand_menge int NULL,
    brik_bestand_ek_brutto_wert decimal(18, 2) NULL,
    brik_bestand_ek_netto_wert decimal(18, 2) NULL,
    brik_bestand_vk_soll_wert decimal(18, 2) NULL,
    brik_bestand_vk_redu_wert decimal(18, 2) NULL,
    brik_anzahl_hersteller int NULL,
    brik_anzahl_bilder int NULL,
    brik_anzahl_fehlerhafte_positionen int NULL,
    brik_anzahl_ohne_ek_brutto int NULL,
    brik_anzahl_ohne_vk_soll int NULL,
    brik_anzahl_ohne_hersteller int NULL,
    brik_anzahl_ohne_groesse int NULL,
    brik_anzahl_ohne_wg int NULL,
    brik_anzahl_ohne_saison int NULL,
    brik_anzahl_fehlerhafte_gtins int NULL,
    brik_editor int NULL,
    brik_editdat datetime NULL,
    brik_anzahl_bereits_erstellte_artikel int NULL
)

CREATE TABLE dbo.brie (
    brie_mandant tinyint NOT NULL,
    brie_key_brie int IDENTITY(1,1) NOT NULL,
    brie_hersteller_nr decimal(18, 2) NULL,
    brie_hersteller_bez varchar(255) NULL,
    brie_hersteller_GLN varchar(255) NULL,
    brie_anr varchar(255) NULL,
    brie_hersteller_anr varchar(255) NULL,
    brie_vedes_anr varchar(255) NULL,
    brie_modell varchar(255) NULL,
    brie_gg varchar(255) NULL,
    brie_ek_brutto decimal(18, 2) NULL,
    brie_ek_netto decimal(18, 2) NULL,
    brie_vk_soll decimal(18, 2) NULL,
    brie_vk_redu decimal(18, 2) NULL,
    brie_uvp decimal(18, 2) NULL,
    brie_mwst_proz decimal(18, 2) NULL,
    brie_warengrp varchar(255) NULL,
    brie_bildname varchar(255) NULL,
    brie_matchcode int NULL,
    brie_groesse varchar(255) NULL,
    brie_grps_druck varchar(255) NULL,
    brie_grps_int_pos int NULL,
    brie_hersteller_GTIN varchar(255) NULL,
    brie_etikettenbarcode varchar(255) NULL,
    brie_bestand decimal(18, 2) NULL,
    brie_weit_weite varchar(255) NULL,
    brie_weit_bez varchar(255) NULL,
    brie_erle_erlebnis varchar(255) NULL,
    brie_erle_bez varchar(255) NULL,
    brie_absa_absa varchar(255) NULL,
    brie_absa_bez varchar(255) NULL,
    brie_form_form varchar(255) NULL,
    brie_form_bez varchar(255) NULL,
    brie_sohl_sohle varchar(255) NULL,
    brie_sohl_bez varchar(255) NULL,
    brie_futt_futter varchar(255) NULL,
    brie_futt_bez varchar(255) NULL,
    brie_matr_matr varchar(255) NULL,
    brie_matr_bez varchar(255) NULL,
    brie_farb_farbe varchar(255) NULL,
    brie_farb_bez varchar(255) NULL,
    brie_key_saison int NULL,
    brie_sais_sais decimal(18, 2) NULL,
    brie_original_fabbez varchar(255) NULL,
    brie_original_matrbez varchar(255) NULL,
    brie_trmk_trademark varchar(255) NULL,
    brie_trmk_bez varchar(255) NULL,
    brie_key_stkz int NULL,
    brie_stkz_stkz varchar(255) NULL,
    brie_stkz_bez varchar(255) NULL,
    brie_key_kond int NULL,
    brie_kond_kond varchar(255) NULL,
    brie_kond_bez varchar(255) NULL,
    brie_festpreis bit NULL,
    brie_kein_etikett bit NULL,
    brie_sortiert bit NULL,
    brie_min_bestellwert decimal(18, 2) NULL,
    brie_min_bestellmenge int NULL,
    brie_bemerkung varchar(max) NULL,
    brie_ek_abwicklung varchar(255) NULL,
    brie_shoptext varchar(max) NULL,
    brie_onlineartikel bit NULL,
    brie_etiketten_typ varchar(255) NULL,
    brie_werbemittel varchar(255) NULL,
    brie_key_serv int NULL,
    brie_serv_bez varchar(255) NULL,
    brie_fehlermeldung varchar(max) NULL,
    brie_importstatus tinyint NULL,
    brie_key_agru int NULL,
    brie_key_aaus tinyint NULL,
    brie_key_lief int NULL,
    brie_pos_ref tinyint NULL,
    brie_editor int NULL,
    brie_editdat datetime NULL,
    brie_originalzeile varchar(max) NULL,
    brie_key_brik int NOT NULL,
    brie_filiale decimal(18, 2) NULL,
    brie_FedasHerkunft tinyint NULL,
    brie_FedasRefGG varchar(255) NULL,
    brie_serv_serv varchar(255) NULL,
    brie_saisonname varchar(255) NULL
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(20) NULL,
    agru_matchcode int NULL,
    agru_libez varchar(60) NULL,
    agru_gg varchar(10) NULL,
    agru_key_lief int NOT NULL,
    agru_key_saison smallint NULL,
    agru_key_mwkz smallint NULL,
    agru_fedas varchar(20) NULL,
    agru_trademark varchar(30) NULL,
    agru_fkat varchar(10) NULL,
    agru_ferl varchar(10) NULL,
    agru_fhpt varchar(10) NULL,
    agru_funt varchar(10) NULL,
    agru_warengrp varchar(20) NULL,
    agru_erlebnis varchar(10) NULL,
    agru_branche varchar(10) NULL,
    agru_memo varchar(max) NULL,
    agru_edi_artikel bit NULL,
    agru_editdat datetime NULL,
    agru_deldat datetime NULL,
    agru_key_lief_bevorzugt int NULL,
    agru_key_lief_gh int NULL,
    agru_key_herst int NULL,
    agru_risiko varchar(10) NULL,
    agru_jzkz tinyint NULL,
    agru_praemie varchar(10) NULL,
    agru_ursprungsland varchar(2) NULL,
    agru_schaufensterartikel bit NULL,
    agru_editor smallint NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_herst_anr varchar(30) NULL,
    aaus_sohle varchar(10) NULL,
    aaus_absa varchar(10) NULL,
    aaus_futter varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_form varchar(10) NULL,
    aaus_farbe varchar(10) NULL,
    aaus_matr varchar(10) NULL,
    aaus_lagerplatz varchar(20) NULL,
    aaus_bild_name varchar(255) NULL,
    aaus_aktion varchar(10) NULL,
    aaus_editor smallint NULL,
    aaus_editdat datetime NULL
)

CREATE TABLE dbo.aean (
    aean_mandant tinyint NOT NULL,
    aean_key_agru int NOT NULL,
    aean_key_aaus tinyint NOT NULL,
    aean_key_lief int NOT NULL,
    aean_pos_ref tinyint NOT NULL,
    aean_ean13 varchar(14) NULL,
    aean_ean13_bereinigt varchar(14) NULL,
    aean_originalgroesse varchar(20) NULL
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg varchar(10) NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10) NULL,
    grps_druck varchar(10) NULL
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus tinyint NOT NULL,
    abes_pos_ref tinyint NOT NULL,
    abes_m_bestand decimal(18, 2) NULL,
    abes_m_verkauft decimal(18, 2) NULL,
    abes_m_dispo decimal(18, 2) NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_kurz varchar(30) NULL,
    lief_lief decimal(18, 0) NULL,
    lief_ilnummer varchar(13) NULL,
    lief_waer varchar(3) NULL,
    lief_mbw decimal(18, 2) NULL
)

CREATE TABLE dbo.aetg (
    aetg_mandant tinyint NOT NULL,
    aetg_key_agru int NOT NULL,
    aetg_key_aaus tinyint NOT NULL,
    aetg_pos_ref tinyint NOT NULL,
    aetg_groesse_us varchar(10) NULL,
    aetg_groesse_uk varchar(10) NULL,
    aetg_groesse_eu varchar(10) NULL
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison smallint NOT NULL,
    sais_saison tinyint NOT NULL,
    sais_jzkz tinyint NOT NULL,
    sais_von datetime NULL,
    sais_bez varchar(30) NULL
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL,
    mans_vertriebskundennr varchar(20) NULL,
    mans_hauswaer varchar(4) NULL,
    mans_key_mans int NULL,
    mans_brief_firmenlogo varchar(255) NULL
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint NOT NULL,
    mwst_key_mwkz smallint NOT NULL,
    mwst_ab datetime NOT NULL,
    mwst_proz decimal(18, 4) NOT NULL
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe varchar(10) NOT NULL,
    farb_bez varchar(30) NULL
)

CREATE TABLE dbo.matr (
    matr_mandant tinyint NOT NULL,
    matr_matr varchar(10) NOT NULL,
    matr_bez varchar(30) NULL
)

CREATE TABLE dbo.grga (
    grga_mandant tinyint NOT NULL,
    grga_gg varchar(10) NOT NULL,
    grga_gg_herkunft varchar(10) NULL,
    grga_bez varchar(30) NULL
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint NOT NULL,
    arek_key_agru int NOT NULL,
    arek_key_aaus tinyint NOT NULL,
    arek_pos_ref tinyint NOT NULL,
    arek_ab datetime NOT NULL,
    arek_brutto decimal(18, 2) NULL,
    arek_netto decimal(18, 2) NULL
)

CREATE TABLE dbo.arvk (
    arvk_mandant tinyint NOT NULL,
    arvk_key_agru int NOT NULL,
    arvk_key_aaus tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_pos_ref tinyint NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_soll decimal(18, 2) NULL,
    arvk_vk_akt decimal(18, 2) NULL,
    arvk_vk_redu decimal(18, 2) NULL,
    arvk_mond decimal(18, 2) NULL,
    arvk_aufs decimal(18, 2) NULL
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(18, 0) NULL,
    fili_kurz varchar(20) NULL
)

CREATE TABLE dbo.adre (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart smallint NOT NULL,
    adre_kategorie tinyint NULL,
    adre_name1 varchar(40) NULL,
    adre_name2 varchar(40) NULL,
    adre_firma varchar(40) NULL,
    adre_firma2 varchar(40) NULL,
    adre_strasse varchar(40) NULL,
    adre_plz varchar(10) NULL,
    adre_ort varchar(40) NULL,
    adre_land varchar(3) NULL
)

CREATE TABLE dbo.opti (
    opti_mandant tinyint NOT NULL,
    opti_option int NOT NULL,
    opti_wert varchar(255) NULL
)

CREATE TABLE dbo.bank (
    bank_mandant tinyint NOT NULL,
    bank_key_bank int NOT NULL,
    bank_typ tinyint NOT NULL,
    bank_name varchar(40) NULL,
    bank_iban varchar(34) NULL,
    bank_bic varchar(11) NULL,
    bank_deldat datetime NULL
)

CREATE TABLE dbo.bpar (
    bpar_mandant tinyint NOT NULL,
    bpar_bestnr int NOT NULL,
    bpar_key_agru int NOT NULL,
    bpar_key_aaus tinyint NOT NULL,
    bpar_lfd_nr smallint NOT NULL,
    bpar_waer varchar(3) NULL,
    bpar_kurs decimal(18, 4) NULL,
    bpar_statusWe tinyint NULL,
    bpar_liefzeit datetime NULL,
    bpar_valuta int NULL,
    bpar_fs_eannr varchar(13) NULL,
    bpar_fs_name varchar(30) NULL,
    bpar_fs_nr tinyint NULL,
    bpar_fs_anzahl int NULL
)

CREATE TABLE dbo.bpag (
    bpag_mandant tinyint NOT NULL,
    bpag_bestnr int NOT NULL,
    bpag_key_agru int NOT NULL,
    bpag_key_aaus tinyint NOT NULL,
    bpag_lfd_nr smallint NOT NULL,
    bpag_pos_ref tinyint NOT NULL,
    bpag_key_fili int NOT NULL,
    bpag_menge decimal(18, 2) NULL,
    bpag_eing_menge decimal(18, 2) NULL,
    bpag_ek decimal(18, 2) NULL,
    bpag_ek_brutto decimal(18, 2) NULL,
    bpag_ek_kosten decimal(18, 2) NULL,
    bpag_vk_soll_brutto decimal(18, 2) NULL,
    bpag_liefzeit datetime NULL
)

CREATE TABLE dbo.mand (
    mand_mandant tinyint NOT NULL,
    mand_name varchar(40) NULL
)

CREATE TABLE dbo.form (
    form_mandant tinyint NOT NULL,
    form_form varchar(10) NOT NULL,
    form_bez varchar(30) NULL
)

CREATE TABLE dbo.absa (
    absa_mandant tinyint NOT NULL,
    absa_absa varchar(10) NOT NULL,
    absa_bez varchar(30) NULL
)

CREATE TABLE dbo.sohl (
    sohl_mandant tinyint NOT NULL,
    sohl_sohle varchar(10) NOT NULL,
    sohl_bez varchar(30) NULL
)

CREATE TABLE dbo.futt (
    futt_mandant tinyint NOT NULL,
    futt_futter varchar(10) NOT NULL,
    futt_bez varchar(30) NULL
)

CREATE TABLE dbo.wgru (
    wgru_mandant tinyint NOT NULL,
    wgru_warengrp varchar(10) NOT NULL,
    wgru_bez varchar(30) NULL
)

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(10) NOT NULL,
    weit_bez varchar(30) NULL
)

CREATE TABLE dbo.risi (
    risi_mandant tinyint NOT NULL,
    risi_risiko varchar(10) NOT NULL,
    risi_bez varchar(30) NULL
)

CREATE TABLE dbo.erle (
    erle_mandant tinyint NOT NULL,
    erle_erlebnis varchar(10) NOT NULL,
    erle_bez varchar(30) NULL
)

CREATE TABLE dbo.lage (
    lage_mandant tinyint NOT NULL,
    lage_lagerplatz varchar(10) NOT NULL,
    lage_bez varchar(30) NULL
)

CREATE TABLE dbo.bran (
    bran_mandant tinyint NOT NULL,
    bran_branche varchar(10) NOT NULL,
    bran_bez varchar(30) NULL
)

CREATE TABLE dbo.trmk (
    trmk_mandant tinyint NOT NULL,
    trmk_trademark varchar(10) NOT NULL,
    trmk_bez varchar(30) NULL
)

CREATE TABLE dbo.vers (
    vers_mandant tinyint NOT NULL,
    vers_vers varchar(10) NOT NULL,
    vers_bez varchar(30) NULL
)

CREATE TABLE dbo.noei (
    noei_mandant tinyint NOT NULL,
    noei_eigenschaft varchar(10) NOT NULL,
    noei_bez varchar(30) NULL
)

CREATE TABLE dbo.jzkz (
    jzkz_mandant tinyint NOT NULL,
    jzkz_jzkz tinyint NOT NULL,
    jzkz_bez varchar(30) NULL
)

CREATE TABLE dbo.ages (
    ages_mandant tinyint NOT NULL,
    ages_geschlecht int NOT NULL,
    ages_bez varchar(30) NULL
)

CREATE TABLE dbo.prae (
    prae_mandant tinyint NOT NULL,
    prae_praemie varchar(10) NOT NULL
)

CREATE TABLE dbo.fkat (
    fkat_fkat varchar(10) NOT NULL,
    fkat_bez varchar(30) NULL
)

CREATE TABLE dbo.ferl (
    ferl_fkat varchar(10) NOT NULL,
    ferl_ferl varchar(10) NOT NULL,
    ferl_bez varchar(30) NULL
)

CREATE TABLE dbo.fhpt (
    fhpt_fkat varchar(10) NOT NULL,
    fhpt_ferl varchar(10) NOT NULL,
    fhpt_fhpt varchar(10) NOT NULL,
    fhpt_bez varchar(30) NULL
)

CREATE TABLE dbo.funt (
    funt_fkat varchar(10) NOT NULL,
    funt_ferl varchar(10) NOT NULL,
    funt_fhpt varchar(10) NOT NULL,
    funt_funt varchar(10) NOT NULL,
    funt_bez varchar(30) NULL
)

CREATE TABLE dbo.ftext (
    ftext_mandant tinyint NOT NULL,
    ftext_fkat varchar(10) NOT NULL,
    ftext_ferl varchar(10) NOT NULL,
    ftext_fhpt varchar(10) NOT NULL,
    ftext_funt varchar(10) NOT NULL,
    ftext_bez varchar(60) NULL
)

CREATE TABLE dbo.anla (
    anla_mandant tinyint NOT NULL,
    anla_key_anla int NOT NULL,
    anla_anla varchar(10) NULL,
    anla_bez varchar(30) NULL
)

CREATE TABLE dbo.brei (
    brei_mandant tinyint NOT NULL,
    brei_key_brei int NOT NULL,
    brei_brei varchar(10) NULL,
    brei_bez varchar(30) NULL
)

CREATE TABLE dbo.einl (
    einl_mandant tinyint NOT NULL,
    einl_key_einl int NOT NULL,
    einl_einl varchar(10) NULL,
    einl_bez varchar(30) NULL
)

CREATE TABLE dbo.hoch (
    hoch_mandant tinyint NOT NULL,
    hoch_key_hoch int NOT NULL,
    hoch_hoch varchar(10) NULL,
    hoch_bez varchar(30) NULL
)

CREATE TABLE dbo.ofar (
    ofar_mandant tinyint NOT NULL,
    ofar_key_ofar int NOT NULL,
    ofar_ofar varchar(10) NULL,
    ofar_bez varchar(30) NULL
)

CREATE TABLE dbo.okat (
    okat_mandant tinyint NOT NULL,
    okat_key_okat int NOT NULL,
    okat_okat varchar(10) NULL,
    okat_bez varchar(30) NULL
)

CREATE TABLE dbo.omat (
    omat_mandant tinyint NOT NULL,
    omat_key_omat int NOT NULL,
    omat_omat varchar(10) NULL,
    omat_bez varchar(30) NULL
)

CREATE TABLE dbo.tief (
    tief_mandant tinyint NOT NULL,
    tief_key_tief int NOT NULL,
    tief_tief varchar(10) NULL,
    tief_bez varchar(30) NULL
)

CREATE TABLE dbo.wass (
    wass_mandant tinyint NOT NULL,
    wass_key_wass int NOT NULL,
    wass_wass varchar(10) NULL,
    wass_bez varchar(30) NULL
)

CREATE TABLE dbo.naen (
    naen_mandant tinyint NOT NULL,
    naen_key_naen int NOT NULL,
    naen_naen varchar(10) NULL,
    naen_bez varchar(30) NULL
)

CREATE TABLE dbo.nama (
    nama_mandant tinyint NOT NULL,
    nama_key_nama int NOT NULL,
    nama_nama varchar(10) NULL,
    nama_bez varchar(30) NULL
)

CREATE TABLE dbo.napl (
    napl_mandant tinyint NOT NULL,
    napl_key_napl int NOT NULL,
    napl_napl varchar(10) NULL,
    napl_bez varchar(30) NULL
)

CREATE TABLE dbo.napr (
    napr_mandant tinyint NOT NULL,
    napr_key_napr int NOT NULL,
    napr_napr varchar(10) NULL,
    napr_bez varchar(30) NULL
)

CREATE TABLE dbo.nave (
    nave_mandant tinyint NOT NULL,
    nave_key_nave int NOT NULL,
    nave_nave varchar(10) NULL,
    nave_bez varchar(30) NULL
)

CREATE TABLE dbo.stkz (
    stkz_mandant tinyint NOT NULL,
    stkz_key_stkz int NOT NULL,
    stkz_stkz varchar(10) NULL,
    stkz_bez varchar(30) NULL
)

CREATE TABLE dbo.kond (
    kond_mandant tinyint NOT NULL,
    kond_key_kond int NOT NULL,
    kond_kond varchar(10) NULL,
    kond_bez varchar(30) NULL
)

CREATE TABLE dbo.serv (
    serv_mandant tinyint NOT NULL,
    serv_key_serv int NOT NULL,
    serv_serv varchar(10) NULL,
    serv_bez varchar(30) NULL
)

CREATE TABLE dbo.vart (
    vart_mandant tinyint NOT NULL,
    vart_key_vart int NOT NULL,
    vart_vart varchar(10) NULL,
    vart_bez varchar(30) NULL
)

CREATE TABLE dbo.attr (
    attr_mandant tinyint NOT NULL,
    attr_key_agru int NOT NULL,
    attr_key_aaus tinyint NOT NULL,
    attr_noei_eigenschaft varchar(10) NULL,
    attr_geschlecht int NULL,
    attr_vers_vers varchar(10) NULL,
    attr_key_anla int NULL,
    attr_key_brei int NULL,
    attr_key_einl int NULL,
    attr_key_hoch int NULL,
    attr_key_ofar int NULL,
    attr_key_okat int NULL,
    attr_key_omat int NULL,
    attr_key_tief int NULL,
    attr_key_wass int NULL,
    attr_key_naen int NULL,
    attr_key_nama int NULL,
    attr_key_napl int NULL,
    attr_key_napr int NULL,
    attr_key_nave int NULL,
    attr_key_stkz int NULL,
    attr_key_kond int NULL,
    attr_key_serv int NULL,
    attr_key_vart int NULL,
    attr_bild_id int NULL,
    attr_farb_bez varchar(30) NULL,
    attr_matr_bez varchar(30) NULL,
    attr_vedes_lieferantenanr varchar(30) NULL
)

CREATE TABLE dbo.liso (
    liso_iso_code_2 varchar(2) NOT NULL,
    liso_land_bez varchar(40) NULL
)

CREATE TABLE dbo.akti (
    akti_mandant tinyint NOT NULL,
    akti_aktion varchar(10) NOT NULL,
    akti_ab datetime NULL,
    akti_bis datetime NULL
)

CREATE TABLE dbo.pmak (
    pmak_mandant tinyint NOT NULL,
    pmak_key_pmak int NOT NULL,
    pmak_nummer int NULL,
    pmak_von datetime NULL,
    pmak_bis datetime NULL,
    pmak_deldat datetime NULL
)

CREATE TABLE dbo.pmap (
    pmap_mandant tinyint NOT NULL,
    pmap_key_pmak int NOT NULL,
    pmap_key_agru int NOT NULL,
    pmap_key_aaus tinyint NOT NULL,
    pmap_deldat datetime NULL
)

CREATE TABLE dbo.bebw (
    bebw_mandant tinyint NOT NULL,
    bebw_key_agru int NOT NULL,
    bebw_key_aaus tinyint NOT NULL,
    bebw_key_fili int NULL
)
