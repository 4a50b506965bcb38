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
    agru_key_herst int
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
    aaus_lief_ausf varchar(30),
    aaus_anrverein varchar(30),
    aaus_vere_ausf varchar(30),
    aaus_herst_ausf varchar(30),
    aaus_war_eing_dat datetime,
    aaus_OrderNr varchar(30)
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
    abes_key_fili int,
    abes_m_bestand int,
    abes_m_transfer int
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_kurz varchar(30) NULL,
    lief_lief decimal(18, 2),
    lief_verein varchar(12),
    lief_retouren_konditionen varchar(200),
    lief_retouren_mwst smallint,
    lief_vertrauenslimit decimal(18, 2),
    lief_mit_vertrauenslimit bit,
    lief_ansart_retoure smallint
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
    sais_bez varchar(30)
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL,
    mans_vertriebskundennr varchar(20) NULL,
    mans_hauswaer varchar(4) NULL,
    mans_key_mans int,
    mans_land varchar(3),
    mans_brief_firmenlogo varchar(200)
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint NOT NULL,
    mwst_key_mwkz smallint NOT NULL,
    mwst_ab datetime NOT NULL,
    mwst_proz decimal(18, 4) NOT NULL,
    mwst_land varchar(3)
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
    grga_gg_herkunft varchar(10) NULL
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint NOT NULL,
    arek_key_agru int NOT NULL,
    arek_key_aaus tinyint NOT NULL,
    arek_pos_ref tinyint NOT NULL,
    arek_ab datetime NOT NULL,
    arek_brutto decimal(18, 2) NULL,
    arek_netto decimal(18, 2),
    arek_kosten decimal(18, 2)
)

CREATE TABLE dbo.arvk (
    arvk_mandant tinyint NOT NULL,
    arvk_key_agru int NOT NULL,
    arvk_key_aaus tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_pos_ref tinyint NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_soll decimal(18, 2) NULL
)

CREATE TABLE dbo.rvwp (
    rvwp_mandant tinyint NOT NULL,
    rvwp_key_rvwp int NOT NULL,
    rvwp_retourenart smallint,
    rvwp_key_lief int,
    rvwp_key_agru int,
    rvwp_key_aaus tinyint,
    rvwp_key_kund int,
    rvwp_key_kdap int,
    rvwp_key_fili int,
    rvwp_key_pers int,
    rvwp_pos_ref tinyint,
    rvwp_menge int,
    rvwp_bonnr varchar(20),
    rvwp_bezeichnung varchar(60),
    rvwp_kaufdatum datetime,
    rvwp_we_datum datetime,
    rvwp_lieferscheinnummer varchar(20),
    rvwp_rechnungsnummer varchar(20),
    rvwp_gesamtbestand_uebernehmen bit,
    rvwp_weite varchar(10),
    rvwp_erledigungsdatum datetime,
    rvwp_kunde_hat_ersatz bit,
    rvwp_bestand_reduzieren bit,
    rvwp_ek_brutto decimal(18, 2),
    rvwp_rabatt_proz decimal(18, 2),
    rvwp_ek_netto decimal(18, 2),
    rvwp_reparatur decimal(18, 2),
    rvwp_sonstiges1 decimal(18, 2),
    rvwp_sonstiges2 decimal(18, 2),
    rvwp_vk_ist_brutto decimal(18, 2),
    rvwp_status_kunde tinyint,
    rvwp_status_lieferant tinyint,
    rvwp_retourennummer varchar(20),
    rvwp_ruecksendenummer varchar(20),
    rvwp_anlagedatum datetime,
    rvwp_bemerkung varchar(500),
    rvwp_ersatztext varchar(60),
    rvwp_reva varchar(3),
    rvwp_versandkosten decimal(18, 2),
    rvwp_versandkosten_mwst_proz decimal(18, 2),
    rvwp_kosten_mwst_proz decimal(18, 2),
    rvwp_kund_benachrichtigung smallint,
    rvwp_kund_benachrichtigt_am datetime,
    rvwp_vertrauenslimit bit,
    rvwp_adre_ansart smallint,
    rvwp_status tinyint,
    rvwp_editor smallint,
    rvwp_editdat datetime,
    rvwp_retouren_posnr int,
    rvwp_gutschriftswert decimal(18, 2),
    rvwp_antwort_datum datetime,
    rvwp_bestand_gebucht bit,
    rvwp_key_fili_bestand int,
    rvwp_kunde_informiert bit,
    rvwp_key_grund int,
    rvwp_key_wunsch int,
    rvwp_key_wo int,
    rvwp_retourennummer_kasse varchar(20),
    rvwp_retourennummer_kasse_bereinigt varchar(20),
    rvwp_bonnr_bereinigt varchar(20),
    rvwp_antwortart tinyint,
    rvwp_gutscheinwert decimal(18, 2),
    rvwp_kopfzeile varchar(200),
    rvwp_kunde_veroeffentlicht_am datetime,
    rvwp_key_guts int,
    rvwp_bemerkungKundenanschreiben varchar(500),
    rvwp_retoure bit,
    rvwp_reklamation bit,
    rvwp_anlageeditor smallint,
    rvwp_key_rvwp_ursprung int
)

CREATE TABLE dbo.rvwb (
    rvwb_mandant tinyint NOT NULL,
    rvwb_key_rvwb int NOT NULL,
    rvwb_retourenart smallint,
    rvwb_retourennummer varchar(20),
    rvwb_druckdatum datetime,
    rvwb_druckart tinyint,
    rvwb_key_lief int,
    rvwb_lief_ansart smallint,
    rvwb_key_absender int,
    rvwb_absender_ansart smallint,
    rvwb_filialweise bit,
    rvwb_editor int,
    rvwb_editdat datetime
)

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(10) NOT NULL,
    weit_bez varchar(30)
)

CREATE TABLE dbo.vere (
    vere_mandant tinyint NOT NULL,
    vere_key_lief int NOT NULL,
    vere_verein varchar(12)
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(18, 2),
    fili_kurz varchar(12)
)

CREATE TABLE dbo.pers (
    pers_mandant tinyint NOT NULL,
    pers_key_pers int NOT NULL,
    pers_pers decimal(18, 2),
    pers_kurz varchar(12)
)

CREATE TABLE dbo.benu (
    benu_userid int NOT NULL,
    benu_login varchar(20),
    benu_name varchar(60),
    benu_telefon varchar(30),
    benu_email varchar(80)
)

CREATE TABLE dbo.kund (
    kund_mandant tinyint NOT NULL,
    kund_key_kund int NOT NULL,
    kund_kund decimal(18, 2),
    kund_kurz varchar(12)
)

CREATE TABLE dbo.kdap (
    kdap_mandant tinyint NOT NULL,
    kdap_key_kund int NOT NULL,
    kdap_key_kdap int NOT NULL,
    kdap_name varchar(120),
    kdap_position varchar(50),
    kdap_deldat datetime
)

CREATE TABLE dbo.adre (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart smallint NOT NULL,
    adre_anre smallint,
    adre_titel varchar(20),
    adre_name1 varchar(60),
    adre_name2 varchar(60),
    adre_infix varchar(15),
    adre_firma varchar(60),
    adre_firma2 varchar(60),
    adre_strasse varchar(30),
    adre_Hausnummer varchar(15),
    adre_land varchar(3),
    adre_plz varchar(8),
    adre_ort varchar(30),
    adre_pofa varchar(20),
    adre_plzpofa varchar(8),
    adre_pofa_ort varchar(30),
    adre_telefon varchar(16),
    adre_telefax varchar(16),
    adre_Mobiltel varchar(16),
    adre_email varchar(80)
)

CREATE TABLE dbo.adrek (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart smallint NOT NULL,
    adre_anre smallint,
    adre_titel varchar(20),
    adre_name1 varchar(60),
    adre_name2 varchar(60),
    adre_infix varchar(15),
    adre_firma varchar(60),
    adre_firma2 varchar(60),
    adre_strasse varchar(30),
    adre_Hausnummer varchar(15),
    adre_land varchar(3),
    adre_plz varchar(8),
    adre_ort varchar(30),
    adre_pofa varchar(20),
    adre_plzpofa varchar(8),
    adre_pofa_ort varchar(30),
    adre_telefon varchar(16),
    adre_telefax varchar(16),
    adre_Mobiltel varchar(16),
    adre_email varchar(80)
)

CREATE TABLE dbo.anre (
    anre_Anre smallint NOT NULL,
    anre_Kurz varchar(12)
)

CREATE TABLE dbo.anrek (
    anre_Anre smallint NOT NULL,
    anre_Kurz varchar(12)
)

CREATE TABLE dbo.guts (
    guts_mandant tinyint NOT NULL,
    guts_key_guts int NOT NULL,
    guts_nummer varchar(20),
    guts_Betrag_erstellt decimal(18, 2),
    guts_Betrag_eingeloest decimal(18, 2),
    guts_Bemerkung varchar(200),
    guts_erzeugt datetime,
    guts_eingeloest datetime
)

CREATE TABLE dbo.tbst (
    tbst_mandant tinyint NOT NULL,
    tbst_key_tbst int NOT NULL,
    tbst_kategorie varchar(30),
    tbst_schluessel varchar(10),
    tbst_kuerzel varchar(10),
    tbst_bezeichnung varchar(60),
    tbst_text varchar(200)
)

CREATE TABLE dbo.reva (
    reva_mandant tinyint NOT NULL,
    reva_reva varchar(3) NOT NULL,
    reva_bez varchar(30)
)

CREATE TABLE dbo.batb (
    batb_mandant tinyint NOT NULL,
    batb_key_blga int NOT NULL,
    batb_betreff varchar(200),
    batb_belegangaben varchar(500),
    batb_fusszeile varchar(500)
)

CREATE TABLE dbo.dean (
    dean_adre_typ tinyint NOT NULL,
    dean_key_dean int NOT NULL,
    dean_absenderzeile varchar(200),
    dean_anschrift varchar(500),
    dean_fusszeile varchar(500),
    dean_logo_ausrichtung smallint
)

CREATE TABLE dbo.kabk (
    kabk_mandant tinyint NOT NULL,
    kabk_key_fili int NOT NULL,
    kabk_kasse smallint NOT NULL,
    kabk_key_kast int NOT NULL,
    kabk_bonnr int NOT NULL,
    kabk_datum datetime,
    kabk_key_kund int,
    kabk_ansart smallint
)

CREATE TABLE dbo.kabp (
    kabp_mandant tinyint NOT NULL,
    kabp_key_fili int NOT NULL,
    kabp_kasse smallint NOT NULL,
    kabp_key_kast int NOT NULL,
    kabp_bonnr int NOT NULL,
    kabp_bonpos smallint NOT NULL,
    kabp_key_agru int,
    kabp_key_aaus tinyint,
    kabp_pos_ref tinyint,
    kabp_groesse varchar(10),
    kabp_vkist_hauswaer decimal(18, 2),
    kabp_menge int
)
