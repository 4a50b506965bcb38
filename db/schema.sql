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

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(20) NULL,
    agru_libez varchar(30) NULL,
    agru_key_lief int NULL,
    agru_key_lief_bevorzugt int NULL,
    agru_key_saison smallint NULL,
    agru_jzkz tinyint NULL,
    agru_trademark varchar(10) NULL,
    agru_warengrp varchar(10) NULL,
    agru_fkat varchar(10) NULL,
    agru_ferl varchar(10) NULL,
    agru_fhpt varchar(10) NULL,
    agru_funt varchar(10) NULL,
    agru_branche varchar(10) NULL,
    agru_risiko varchar(10) NULL,
    agru_erlebnis varchar(10) NULL,
    agru_ursprungsland varchar(2) NULL,
    agru_valuta int NULL,
    agru_matchcode int NULL,
    agru_memo varchar(2000) NULL,
    agru_schaufensterartikel bit NULL,
    agru_deldat datetime NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_bild_name varchar(100) NULL,
    aaus_farbe varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_matr varchar(10) NULL,
    aaus_form varchar(10) NULL,
    aaus_absa varchar(10) NULL,
    aaus_sohle varchar(10) NULL,
    aaus_futter varchar(10) NULL,
    aaus_lagernum decimal(18, 0) NULL,
    aaus_lagerplatz varchar(10) NULL,
    aaus_abschlag decimal(18, 2) NULL,
    aaus_onlineartikel bit NULL
)

CREATE TABLE dbo.attr (
    attr_mandant tinyint NOT NULL,
    attr_key_agru int NOT NULL,
    attr_key_aaus tinyint NOT NULL,
    attr_geschlecht int NULL,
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
    attr_key_kond int NULL,
    attr_key_stkz int NULL,
    attr_key_serv int NULL,
    attr_key_vart int NULL,
    attr_vers_vers varchar(10) NULL,
    attr_farb_bez varchar(30) NULL,
    attr_matr_bez varchar(30) NULL,
    attr_bild_id decimal(18, 0) NULL,
    attr_vland varchar(3) NULL,
    attr_noei_eigenschaft varchar(30) NULL,
    attr_oss bit NULL,
    attr_zugabe bit NULL,
    attr_export_schuhe24 bit NULL,
    attr_export_shopfair24 bit NULL,
    attr_wasserdicht bit NULL,
    attr_wechselfussbett bit NULL,
    attr_ohne_bestand bit NULL,
    attr_festpreis bit NULL,
    attr_kein_etikett bit NULL,
    attr_sortiert bit NULL,
    attr_werbeartikel bit NULL,
    attr_grosshandel bit NULL,
    attr_kassen_service bit NULL,
    attr_vertriebsstatus varchar(10) NULL,
    attr_werbemittel varchar(30) NULL,
    attr_lieferzeit smallint NULL,
    attr_bestand_demo smallint NULL,
    attr_vedes_lieferantenanr varchar(20) NULL,
    attr_ek_abwicklung varchar(10) NULL,
    attr_masse varchar(30) NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_lief decimal(18, 0) NULL,
    lief_kurz varchar(12) NULL,
    lief_ilnummer varchar(13) NULL,
    lief_mbw decimal(18, 2) NULL
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_kurz varchar(20) NULL,
    fili_onlinefiliale bit NULL,
    fili_deldat datetime NULL
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus tinyint NOT NULL,
    abes_key_fili int NOT NULL,
    abes_pos_ref tinyint NOT NULL,
    abes_min_best int NULL,
    abes_max_best int NULL,
    abes_m_bestand int NULL,
    abes_m_dispo int NULL,
    abes_m_eingang int NULL,
    abes_m_bestellt int NULL,
    abes_m_transfer int NULL,
    abes_m_leihgabe int NULL,
    abes_m_verkauft int NULL
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint NOT NULL,
    arek_key_agru int NOT NULL,
    arek_key_aaus tinyint NOT NULL,
    arek_pos_ref tinyint NOT NULL,
    arek_ab datetime NOT NULL,
    arek_netto decimal(18, 2) NULL,
    arek_brutto decimal(18, 2) NULL,
    arek_ek_lief decimal(18, 2) NULL,
    arek_kurs decimal(18, 4) NULL
)

CREATE TABLE dbo.arvk (
    arvk_mandant tinyint NOT NULL,
    arvk_key_agru int NOT NULL,
    arvk_key_aaus tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_pos_ref tinyint NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_akt decimal(18, 2) NULL,
    arvk_vk_soll decimal(18, 2) NULL,
    arvk_vk_redu decimal(18, 2) NULL,
    arvk_mond decimal(18, 2) NULL
)

CREATE TABLE dbo.bpag (
    bpag_mandant tinyint NOT NULL,
    bpag_bestnr int NOT NULL,
    bpag_lfd_nr smallint NOT NULL,
    bpag_key_agru int NOT NULL,
    bpag_key_aaus tinyint NOT NULL,
    bpag_pos_ref tinyint NOT NULL,
    bpag_key_fili int NOT NULL,
    bpag_menge decimal(18, 2) NULL,
    bpag_eing_menge decimal(18, 2) NULL,
    bpag_liefzeit datetime NULL,
    bpag_statusWE tinyint NULL
)

CREATE TABLE dbo.bpar (
    bpar_mandant tinyint NOT NULL,
    bpar_bestnr int NOT NULL,
    bpar_lfd_nr smallint NOT NULL,
    bpar_key_agru int NOT NULL,
    bpar_key_aaus tinyint NOT NULL
)

CREATE TABLE dbo.bkop (
    bkop_mandant tinyint NOT NULL,
    bkop_bestnr int NOT NULL
)

CREATE TABLE dbo.bkor (
    bkor_mandant tinyint NOT NULL,
    bkor_key_agru int NOT NULL,
    bkor_key_aaus tinyint NOT NULL,
    bkor_key_fili int NOT NULL,
    bkor_bestandsart varchar(1) NULL,
    bkor_buchart tinyint NOT NULL,
    bkor_budat datetime NOT NULL,
    bkor_menge decimal(18, 2) NULL,
    bkor_ek_brutto decimal(18, 2) NULL,
    bkor_ek_netto decimal(18, 2) NULL,
    bkor_vk_auswert_brutto decimal(18, 2) NULL,
    bkor_vk_auswert_netto decimal(18, 2) NULL,
    bkor_vk_soll_brutto decimal(18, 2) NULL,
    bkor_vk_soll_netto decimal(18, 2) NULL,
    bkor_vk_akt_brutto decimal(18, 2) NULL,
    bkor_vk_akt_netto decimal(18, 2) NULL,
    bkor_vk_ist_brutto decimal(18, 2) NULL,
    bkor_vk_ist_netto decimal(18, 2) NULL
)

CREATE TABLE dbo.akti (
    akti_mandant tinyint NOT NULL,
    akti_aktion int NOT NULL,
    akti_ab datetime NULL,
    akti_bis datetime NULL
)

CREATE TABLE dbo.akpo (
    akpo_mandant tinyint NOT NULL,
    akpo_aktion int NOT NULL,
    akpo_key_agru int NOT NULL
)

CREATE TABLE dbo.nose (
    nose_mandant tinyint NOT NULL,
    nose_key_lief int NOT NULL,
    nose_aktiv bit NOT NULL,
    nose_start_datum datetime NOT NULL,
    nose_end_datum datetime NULL,
    nose_artikel_startvorgang tinyint NOT NULL,
    nose_auswahl_ist_bestand bit NOT NULL,
    nose_dispo_ist_bestand bit NOT NULL,
    nose_bestand_tage_bis_lieferung smallint NOT NULL,
    nose_bestand_tage_lieferverzug smallint NOT NULL,
    nose_vpe_aufrunden bit NOT NULL,
    nose_vpe_rundungspos tinyint NOT NULL,
    nose_mindestauftragswert decimal(18, 2) NOT NULL,
    nose_maximalauftragswert decimal(18, 2) NOT NULL,
    nose_offene_auftraege_nutzen bit NOT NULL,
    nose_beig varchar(50) NULL,
    nose_liefertermin_heute_plus smallint NOT NULL,
    nose_datum_letzte_ausfuehrung datetime NULL,
    nose_editor smallint NOT NULL,
    nose_editdat datetime NOT NULL,
    nose_anlagedatum datetime NOT NULL,
    nose_auftrag_anlegen_wenn_mindestwert_unterschritten bit NOT NULL,
    nose_auftrag_anlegen_wenn_maximalwert_ueberschritten bit NOT NULL,
    nose_frequenz tinyint NOT NULL,
    nose_montag bit NOT NULL,
    nose_dienstag bit NOT NULL,
    nose_mittwoch bit NOT NULL,
    nose_donnerstag bit NOT NULL,
    nose_freitag bit NOT NULL,
    nose_samstag bit NOT NULL,
    nose_sonntag bit NOT NULL,
    nose_sortiment_aufrunden bit NOT NULL,
    nose_key_fili_lieferort int NULL
)

CREATE TABLE dbo.nosl (
    nosl_mandant tinyint NOT NULL,
    nosl_key_agru int NOT NULL,
    nosl_key_aaus tinyint NOT NULL,
    nosl_key_lief int NOT NULL,
    nosl_editor smallint NOT NULL,
    nosl_editdat datetime NOT NULL,
    nosl_ohne_startvorgang bit NOT NULL
)

CREATE TABLE dbo.nosm (
    nosm_mandant tinyint NOT NULL,
    nosm_key_lief int NOT NULL,
    nosm_aktiv bit NOT NULL,
    nosm_auswahl_ist_bestand bit NOT NULL,
    nosm_dispo_ist_bestand bit NOT NULL,
    nosm_bestand_tage_bis_lieferung smallint NOT NULL,
    nosm_bestand_tage_lieferverzug smallint NOT NULL,
    nosm_vpe_aufrunden bit NOT NULL,
    nosm_sortiment_aufrunden bit NOT NULL,
    nosm_pro_filiale_ein_auftrag bit NOT NULL,
    nosm_editor smallint NOT NULL,
    nosm_editdat datetime NOT NULL,
    nosm_anlagedatum datetime NOT NULL
)

CREATE TABLE dbo.anla (
    anla_mandant tinyint NOT NULL,
    anla_key_anla int NOT NULL,
    anla_anla varchar(10) NOT NULL,
    anla_bez varchar(30) NULL
)

CREATE TABLE dbo.brei (
    brei_mandant tinyint NOT NULL,
    brei_key_brei int NOT NULL,
    brei_brei varchar(10) NOT NULL,
    brei_bez varchar(30) NULL
)

CREATE TABLE dbo.einl (
    einl_mandant tinyint NOT NULL,
    einl_key_einl int NOT NULL,
    einl_einl varchar(10) NOT NULL,
    einl_bez varchar(30) NULL
)

CREATE TABLE dbo.hoch (
    hoch_mandant tinyint NOT NULL,
    hoch_key_hoch int NOT NULL,
    hoch_hoch varchar(10) NOT NULL,
    hoch_bez varchar(30) NULL
)

CREATE TABLE dbo.ofar (
    ofar_mandant tinyint NOT NULL,
    ofar_key_ofar int NOT NULL,
    ofar_ofar varchar(10) NOT NULL,
    ofar_bez varchar(30) NULL
)

CREATE TABLE dbo.okat (
    okat_mandant tinyint NOT NULL,
    okat_key_okat int NOT NULL,
    okat_okat varchar(10) NOT NULL,
    okat_bez varchar(30) NULL
)

CREATE TABLE dbo.omat (
    omat_mandant tinyint NOT NULL,
    omat_key_omat int NOT NULL,
    omat_omat varchar(10) NOT NULL,
    omat_bez varchar(30) NULL
)

CREATE TABLE dbo.tief (
    tief_mandant tinyint NOT NULL,
    tief_key_tief int NOT NULL,
    tief_tief varchar(10) NOT NULL,
    tief_bez varchar(30) NULL
)

CREATE TABLE dbo.wass (
    wass_mandant tinyint NOT NULL,
    wass_key_wass int NOT NULL,
    wass_wass varchar(10) NOT NULL,
    wass_bez varchar(30) NULL
)

CREATE TABLE dbo.naen (
    naen_mandant tinyint NOT NULL,
    naen_key_naen int NOT NULL,
    naen_naen varchar(10) NOT NULL,
    naen_bez varchar(30) NULL
)

CREATE TABLE dbo.nama (
    nama_mandant tinyint NOT NULL,
    nama_key_nama int NOT NULL,
    nama_nama varchar(10) NOT NULL,
    nama_bez varchar(30) NULL
)

CREATE TABLE dbo.napl (
    napl_mandant tinyint NOT NULL,
    napl_key_napl int NOT NULL,
    napl_napl varchar(10) NOT NULL,
    napl_bez varchar(30) NULL
)

CREATE TABLE dbo.napr (
    napr_mandant tinyint NOT NULL,
    napr_key_napr int NOT NULL,
    napr_napr varchar(10) NOT NULL,
    napr_bez varchar(30) NULL
)

CREATE TABLE dbo.nave (
    nave_mandant tinyint NOT NULL,
    nave_key_nave int NOT NULL,
    nave_nave varchar(10) NOT NULL,
    nave_bez varchar(30) NULL
)

CREATE TABLE dbo.kond (
    kond_mandant tinyint NOT NULL,
    kond_key_kond int NOT NULL,
    kond_kond varchar(10) NOT NULL,
    kond_bez varchar(30) NULL
)

CREATE TABLE dbo.stkz (
    stkz_mandant tinyint NOT NULL,
    stkz_key_stkz int NOT NULL,
    stkz_stkz varchar(10) NOT NULL,
    stkz_bez varchar(30) NULL
)

CREATE TABLE dbo.serv (
    serv_mandant tinyint NOT NULL,
    serv_key_serv int NOT NULL,
    serv_serv varchar(10) NOT NULL,
    serv_bez varchar(30) NULL
)

CREATE TABLE dbo.vart (
    vart_mandant tinyint NOT NULL,
    vart_key_vart int NOT NULL,
    vart_vart varchar(10) NOT NULL,
    vart_bez varchar(30) NULL
)

CREATE TABLE dbo.absa (
    absa_mandant tinyint NOT NULL,
    absa_absa varchar(10) NOT NULL,
    absa_bez varchar(30) NULL
)

CREATE TABLE dbo.bran (
    bran_mandant tinyint NOT NULL,
    bran_branche varchar(10) NOT NULL,
    bran_bez varchar(30) NULL
)

CREATE TABLE dbo.erle (
    erle_mandant tinyint NOT NULL,
    erle_erlebnis varchar(10) NOT NULL,
    erle_bez varchar(30) NULL
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe varchar(10) NOT NULL,
    farb_bez varchar(30) NULL
)

CREATE TABLE dbo.form (
    form_mandant tinyint NOT NULL,
    form_form varchar(10) NOT NULL,
    form_bez varchar(30) NULL
)

CREATE TABLE dbo.futt (
    futt_mandant tinyint NOT NULL,
    futt_futter varchar(10) NOT NULL,
    futt_bez varchar(30) NULL
)

CREATE TABLE dbo.lage (
    lage_mandant tinyint NOT NULL,
    lage_lagerplatz varchar(10) NOT NULL,
    lage_bez varchar(30) NULL
)

CREATE TABLE dbo.matr (
    matr_mandant tinyint NOT NULL,
    matr_matr varchar(10) NOT NULL,
    matr_bez varchar(30) NULL
)

CREATE TABLE dbo.risi (
    risi_mandant tinyint NOT NULL,
    risi_risiko varchar(10) NOT NULL,
    risi_bez varchar(30) NULL
)

CREATE TABLE dbo.sohl (
    sohl_mandant tinyint NOT NULL,
    sohl_sohle varchar(10) NOT NULL,
    sohl_bez varchar(30) NULL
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

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(10) NOT NULL,
    weit_bez varchar(30) NULL
)

CREATE TABLE dbo.wgru (
    wgru_mandant tinyint NOT NULL,
    wgru_warengrp varchar(10) NOT NULL,
    wgru_bez varchar(30) NULL
)

CREATE TABLE dbo.ages (
    ages_mandant tinyint NOT NULL,
    ages_geschlecht int NOT NULL,
    ages_bez varchar(30) NULL
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison smallint NOT NULL,
    sais_saison tinyint NULL,
    sais_bez varchar(30) NULL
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

CREATE TABLE dbo.liso (
    liso_iso_code_2 varchar(2) NOT NULL,
    liso_land_bez varchar(30) NULL
)
