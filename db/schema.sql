-- Tables of the data-access layer, as the statements in src/ use them (SQL Server, T-SQL).

CREATE TABLE dbo.afsg (
    afsg_pos_ref tinyint,
    afsg_Sortiment smallint,
    afsg_key_aaus tinyint,
    afsg_key_agru int,
    afsg_mandant tinyint,
    afsg_Menge int,
    afsg_editor smallint,
    afsg_Editdat datetime,
    afsg_ek_brutto decimal(18, 2),
    afsg_EK_Lief decimal(18, 2),
    afsg_ek_waehr varchar(3)
)

CREATE TABLE dbo.afsk (
    afsk_Sortiment smallint,
    afsk_key_aaus tinyint,
    afsk_key_agru int,
    afsk_mandant tinyint,
    afsk_Bez varchar(30),
    afsk_Menge int,
    afsk_editor smallint,
    afsk_Editdat datetime,
    afsk_EANNr varchar(13)
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_matchcode int NULL,
    agru_anr varchar(20) NULL,
    agru_libez varchar(30) NULL,
    agru_key_lief int NULL,
    agru_key_herst int NULL,
    agru_key_saison smallint NULL,
    agru_Trademark varchar(10) NULL,
    agru_edi_artikel bit NULL,
    agru_memo varchar(max) NULL,
    agru_warengrp varchar(10) NULL,
    agru_gg smallint NULL,
    agru_key_mwkz smallint NULL,
    agru_risiko varchar(10) NULL,
    agru_branche varchar(10) NULL,
    agru_erlebnis varchar(10) NULL,
    agru_jzkz tinyint NULL,
    agru_key_gebe int NULL,
CREATE TABLE dbo.fges (
    fges_mandant tinyint,
    fges_fedas varchar(20),
    fges_bez varchar(60),
    fges_geschlecht int,
    fges_editor smallint,
    fges_editdat datetime
)

CREATE TABLE dbo.fwgr (
    fwgr_mandant tinyint,
    fwgr_fedas varchar(20),
    fwgr_warengrp varchar(20),
    fwgr_editor smallint,
    fwgr_editdat datetime
)

CREATE TABLE dbo.shag (
    shag_key_aaus tinyint,
    shag_key_agru int,
    shag_mandant tinyint,
    shag_Bild_count tinyint,
    shag_shop_list varchar(255),
    shag_Memo varchar(max),
    shag_editor smallint,
    shag_Editdat datetime
)

CREATE TABLE dbo.shbi (
    shbi_Bildnr tinyint,
    shbi_key_aaus tinyint,
    shbi_key_agru int,
    shbi_key_shop smallint,
    shbi_mandant tinyint,
    shbi_Rang tinyint,
    shbi_Bildname varchar(255),
    shbi_editor smallint,
    shbi_Editdat datetime
)

CREATE TABLE dbo.dkar (
    dkar_jobnr int,
    dkar_key_aaus tinyint,
    dkar_mandant tinyint,
    dkar_key_agru int,
    dkar_bild varbinary(max),
    dkar_editor smallint,
    dkar_editdat datetime
)

CREATE TABLE dbo.imda (
    imda_Satznr int,
    imda_ImportNr int,
    imda_Importtyp tinyint,
    imda_mandant tinyint,
    imda_Daten varchar(max),
    imda_Status tinyint,
    imda_editor smallint,
    imda_editdat datetime,
    imda_bkor_nummer int
)

CREATE TABLE dbo.impr (
    impr_fehler_nr int,
    impr_ImpExp_Nr int,
    impr_typ tinyint,
    impr_kasse tinyint,
    impr_mandant tinyint,
    impr_key_fili int,
    impr_status varchar(10),
    impr_tabelle varchar(30),
    impr_memo varchar(max),
    impr_datum datetime,
    impr_key_table varchar(50),
    impr_Bearbeitet tinyint,
    impr_XML varchar(max)
)

CREATE TABLE dbo.fsor (
    fsor_mandant tinyint,
    fsor_editor smallint,
    fsor_position tinyint,
    fsor_bez varchar(50),
    fsor_mengen varchar(max),
    fsor_favorit bit,
    fsor_editdat datetime
)

CREATE TABLE dbo.brik (
    brik_mandant tinyint,
    brik_key_brik int IDENTITY(1,1),
    brik_dateiname varchar(255),
    brik_importstatus tinyint,
    brik_anzahl_datensaetze int,
    brik_anzahl_artikel int,
    brik_anzahl_artikel_plus_groesse int,
    brik_bestand_menge int,
    brik_bestand_ek_brutto_wert decimal(18, 2),
    brik_bestand_ek_netto_wert decimal(18, 2),
    brik_bestand_vk_soll_wert decimal(18, 2),
    brik_bestand_vk_redu_wert decimal(18, 2),
    brik_anzahl_hersteller int,
    brik_anzahl_bilder int,
    brik_anzahl_fehlerhafte_positionen int,
    brik_anzahl_ohne_ek_brutto int,
    brik_anzahl_ohne_vk_soll int,
    brik_anzahl_ohne_hersteller int,
    brik_anzahl_ohne_groesse int,
    brik_anzahl_ohne_wg int,
    brik_anzahl_ohne_saison int,
    brik_anzahl_fehlerhafte_gtins int,
    brik_editor int,
    brik_editdat datetime,
    brik_anzahl_bereits_erstellte_artikel int
)

CREATE TABLE dbo.brie (
    brie_mandant tinyint,
    brie_key_brie int IDENTITY(1,1),
    brie_hersteller_nr decimal(18, 2),
    brie_hersteller_bez varchar(255),
    brie_hersteller_GLN varchar(255),
    brie_anr varchar(255),
    brie_hersteller_anr varchar(255),
    brie_vedes_anr varchar(255),
    brie_modell varchar(255),
    brie_gg varchar(255),
    brie_ek_brutto decimal(18, 2),
    brie_ek_netto decimal(18, 2),
    brie_vk_soll decimal(18, 2),
    brie_vk_redu decimal(18, 2),
    brie_uvp decimal(18, 2),
    brie_mwst_proz decimal(18, 2),
    brie_warengrp varchar(255),
    brie_bildname varchar(255),
    brie_matchcode int,
    brie_groesse varchar(255),
    brie_grps_druck varchar(255),
    brie_grps_int_pos int,
    brie_hersteller_GTIN varchar(255),
    brie_etikettenbarcode varchar(255),
    brie_bestand decimal(18, 2),
    brie_weit_weite varchar(255),
    brie_weit_bez varchar(255),
    brie_erle_erlebnis varchar(255),
    brie_erle_bez varchar(255),
    brie_absa_absa varchar(255),
    brie_absa_bez varchar(255),
    brie_form_form varchar(255),
    brie_form_bez varchar(255),
    brie_sohl_sohle varchar(255),
    brie_sohl_bez varchar(255),
    brie_futt_futter varchar(255),
    brie_futt_bez varchar(255),
    brie_matr_matr varchar(255),
    brie_matr_bez varchar(255),
    brie_farb_farbe varchar(255),
    brie_farb_bez varchar(255),
    brie_key_saison int,
    brie_sais_sais decimal(18, 2),
    brie_original_fabbez varchar(255),
    brie_original_matrbez varchar(255),
    brie_trmk_trademark varchar(255),
    brie_trmk_bez varchar(255),
    brie_key_stkz int,
    brie_stkz_stkz varchar(255),
    brie_stkz_bez varchar(255),
    brie_key_kond int,
    brie_kond_kond varchar(255),
    brie_kond_bez varchar(255),
    brie_festpreis bit,
    brie_kein_etikett bit,
    brie_sortiert bit,
    brie_min_bestellwert decimal(18, 2),
    brie_min_bestellmenge int,
    brie_bemerkung varchar(max),
    brie_ek_abwicklung varchar(255),
    brie_shoptext varchar(max),
    brie_onlineartikel bit,
    brie_etiketten_typ varchar(255),
    brie_werbemittel varchar(255),
    brie_key_serv int,
    brie_serv_bez varchar(255),
    brie_fehlermeldung varchar(max),
    brie_importstatus tinyint,
    brie_key_agru int,
    brie_key_aaus tinyint,
    brie_key_lief int,
    brie_pos_ref tinyint,
    brie_editor int,
    brie_editdat datetime,
    brie_originalzeile varchar(max),
    brie_key_brik int,
    brie_filiale decimal(18, 2),
    brie_FedasHerkunft tinyint,
    brie_FedasRefGG varchar(255),
    brie_serv_serv varchar(255),
    brie_saisonname varchar(255)
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint,
    agru_key_agru int,
    agru_anr varchar(20),
    agru_matchcode int,
    agru_libez varchar(60),
    agru_gg smallint,
    agru_key_lief int,
    agru_key_saison smallint,
    agru_key_mwkz smallint,
    agru_fedas varchar(20),
    agru_trademark varchar(30),
    agru_fkat varchar(10),
    agru_ferl varchar(10),
    agru_fhpt varchar(10),
    agru_funt varchar(10),
    agru_warengrp varchar(20),
    agru_erlebnis varchar(10),
    agru_branche varchar(10),
    agru_memo varchar(max),
    agru_edi_artikel bit,
    agru_editdat datetime,
    agru_deldat datetime
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint,
    aaus_key_agru int,
    aaus_key_aaus tinyint,
    aaus_lianr varchar(30),
    aaus_herst_anr varchar(30),
    aaus_sohle varchar(10),
    aaus_absa varchar(10),
    aaus_futter varchar(10),
    aaus_weite varchar(10),
    aaus_form varchar(10),
    aaus_farbe varchar(10),
    aaus_matr varchar(10),
    aaus_lagerplatz varchar(20),
    aaus_bild_name varchar(255)
)

CREATE TABLE dbo.aean (
    aean_mandant tinyint,
    aean_key_agru int,
    aean_key_aaus tinyint,
    aean_key_lief int,
    aean_pos_ref tinyint,
    aean_ean13 varchar(14),
    aean_ean13_bereinigt varchar(20),
    aean_originalgroesse varchar(20)
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint,
    grps_gg smallint,
    grps_pos_ref tinyint,
    grps_groesse varchar(10),
    grps_druck varchar(10),
    grps_int_pos smallint
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint,
    abes_key_agru int,
    abes_key_aaus tinyint,
    abes_pos_ref tinyint,
    aaus_bild_name varchar(100),
    aaus_lagerplatz varchar(20),
    aaus_farbe varchar(10)
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint,
    lief_key_lief int,
    lief_kurz varchar(30)
)

CREATE TABLE dbo.aetg (
    aetg_mandant tinyint,
    aetg_key_agru int,
    aetg_key_aaus tinyint,
    aetg_pos_ref tinyint,
    aetg_groesse_us varchar(10),
    aetg_groesse_uk varchar(10),
    aetg_groesse_eu varchar(10)
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint,
    sais_key_saison smallint,
    sais_saison tinyint,
    sais_jzkz tinyint,
    sais_von datetime
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint,
    mans_vertriebskundennr varchar(20),
    mans_hauswaer varchar(4)
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint,
    mwst_key_mwkz smallint,
    mwst_ab datetime,
    mwst_proz decimal(18, 4)
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint,
    farb_farbe varchar(10),
    farb_bez varchar(30)
)

CREATE TABLE dbo.matr (
    matr_mandant tinyint,
    matr_matr varchar(10),
    matr_bez varchar(30)
)

CREATE TABLE dbo.grga (
    grga_mandant tinyint,
    grga_gg smallint,
    grga_gg_herkunft varchar(10)
)

CREATE TABLE dbo.lage (
    lage_mandant tinyint,
    lage_lagerplatz varchar(20)
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint,
    arek_key_agru int,
    arek_key_aaus tinyint,
    arek_pos_ref tinyint,
    arek_ab datetime,
    arek_brutto decimal(18, 2)
)

CREATE TABLE dbo.arvk (
    arvk_mandant tinyint,
    arvk_key_agru int,
    arvk_key_aaus tinyint,
    arvk_key_fili int,
    arvk_pos_ref tinyint,
    arvk_ab datetime,
    arvk_vk_soll decimal(18, 2),
    arvk_vk_akt decimal(18, 2),
    arvk_vk_redu decimal(18, 2),
    arvk_mond decimal(18, 2)
)

CREATE TABLE dbo.trmk (
    trmk_mandant tinyint,
    trmk_Trademark varchar(10),
    trmk_Bez varchar(30)
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint,
    fili_key_fili int,
    fili_fili decimal(18, 0),
    fili_kurz varchar(30),
    fili_deldat datetime,
    fili_deleditor smallint
)

CREATE TABLE dbo.epza (
    epza_mandant tinyint,
    epza_barcode_etikett varchar(30),
    epza_key_agru int,
    epza_key_aaus tinyint,
    epza_pos_ref tinyint,
    epza_key_fili int,
    epza_barcode_artikel varchar(30),
    epza_editor smallint,
    epza_editdat datetime
)

CREATE TABLE dbo.epap (
    epap_mandant tinyint,
    epap_key_fili int,
    epap_nummer tinyint,
    epap_id varchar(50),
    epap_adresse varchar(255),
    epap_benutzer varchar(50),
    epap_passwort varchar(50),
    epap_editor smallint,
    epap_editdat datetime
)

CREATE TABLE dbo.lsbp (
    lsbp_mandant tinyint,
    lsbp_key_lsbk int,
    lsbp_key_lsbp smallint,
    lsbp_key_fili_von int,
    lsbp_key_fili_an int,
    lsbp_key_agru int,
    lsbp_key_aaus tinyint,
    lsbp_ls_artikel varchar(20),
    lsbp_pos_ref tinyint,
    lsbp_menge int,
    lsbp_menge_offen int,
    lsbp_bkor_nummer int,
    lsbp_editor smallint,
    lsbp_editdat datetime,
    lsbp_anlagedatum datetime,
    lsbp_anlageeditor smallint
)

CREATE TABLE dbo.lsbk (
    lsbk_mandant tinyint,
    lsbk_djobnr int,
    lsbk_key_lsbk int,
    lsbk_ls_benutzer varchar(20),
    lsbk_status tinyint,
    lsbk_editor smallint,
    lsbk_editdat datetime
)

CREATE TABLE dbo.lsbd (
    lsbd_mandant tinyint,
    lsbd_djobnr int,
    lsbd_ls_artikel varchar(20),
    lsbd_editor smallint,
    lsbd_editdat datetime
)

CREATE TABLE dbo.bkor (
    bkor_mandant tinyint,
    bkor_nummer int,
    bkor_bebw_nummer int,
    bkor_buchart tinyint,
    bkor_budat datetime
)

CREATE TABLE dbo.benu (
    benu_userid smallint,
    benu_login varchar(30)
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(20) NULL,
    agru_libez varchar(30) NULL,
    agru_matchcode int NULL,
    agru_key_saison smallint NULL,
    agru_key_lief int NULL,
    agru_key_lief_bevorzugt int NULL,
    agru_key_lief_gh int NULL,
    agru_key_herst int NULL,
    agru_gg smallint NULL,
    agru_warengrp varchar(10) NULL,
    agru_risiko varchar(10) NULL,
    agru_erlebnis varchar(10) NULL,
    agru_jzkz tinyint NULL,
    agru_branche varchar(10) NULL,
    agru_praemie varchar(10) NULL,
    agru_trademark varchar(10) NULL,
    agru_fkat varchar(10) NULL,
    agru_ferl varchar(10) NULL,
    agru_fhpt varchar(10) NULL,
    agru_funt varchar(10) NULL,
    agru_ursprungsland varchar(2) NULL,
    agru_schaufensterartikel bit NULL,
    agru_editor smallint NULL,
    agru_editdat datetime NULL,
    agru_deldat datetime NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_lianr_bereinigt varchar(30) NULL,
    aaus_ordernr varchar(30) NULL,
    aaus_OrderNr_bereinigt varchar(30) NULL,
    aaus_farbe varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_matr varchar(10) NULL,
    aaus_form varchar(10) NULL,
    aaus_absa varchar(10) NULL,
    aaus_sohle varchar(10) NULL,
    aaus_futter varchar(10) NULL,
    aaus_lagerplatz varchar(10) NULL,
    aaus_katalognr varchar(30) NULL,
    aaus_bild_name varchar(100) NULL
)

CREATE TABLE dbo.attr (
    attr_mandant tinyint NOT NULL,
    attr_key_agru int NOT NULL,
    attr_key_aaus tinyint NOT NULL,
    attr_vedes_lieferantenanr varchar(30) NULL
)

CREATE TABLE dbo.bkop (
    bkop_mandant tinyint NOT NULL,
    bkop_bestnr int NOT NULL,
    bkop_key_lief int NULL,
    bkop_auftragsnr varchar(20) NULL,
    bkop_auftrag_lief varchar(80) NULL,
    bkop_memo varchar(max) NULL,
    bkop_beig varchar(3) NULL,
    bkop_key_saison smallint NULL,
    bkop_key_fili_Lieferort int NULL,
    bkop_statusWE tinyint NULL,
    bkop_bestellt datetime NULL,
    bkop_editor smallint NULL,
    bkop_editdat datetime NULL
)

CREATE TABLE dbo.bpar (
    bpar_mandant tinyint NOT NULL,
    bpar_bestnr int NOT NULL,
    bpar_lfd_nr smallint NOT NULL,
    bpar_key_agru int NOT NULL,
    bpar_key_aaus tinyint NOT NULL,
    bpar_waer varchar(4) NULL,
    bpar_kurs decimal(18, 4) NULL,
    bpar_statusWE tinyint NULL,
    bpar_Valuta int NULL,
    bpar_liefzeit datetime NULL,
    bpar_fs_anzahl int NULL,
    bpar_fs_eannr varchar(13) NULL,
    bpar_fs_name varchar(30) NULL,
    bpar_editor smallint NULL,
    bpar_editdat datetime NULL
)

CREATE TABLE dbo.bpag (
    bpag_mandant tinyint NOT NULL,
    bpag_bestnr int NOT NULL,
    bpag_lfd_nr smallint NOT NULL,
    bpag_key_agru int NOT NULL,
    bpag_key_aaus tinyint NOT NULL,
    bpag_key_fili int NOT NULL,
    bpag_pos_ref tinyint NOT NULL,
    bpag_menge decimal(18, 2) NULL,
    bpag_eing_menge decimal(18, 2) NULL,
    bpag_ek decimal(18, 2) NULL,
    bpag_ek_lief decimal(18, 2) NULL,
    bpag_ek_brutto decimal(18, 2) NULL,
    bpag_ek_kosten decimal(18, 2) NULL,
    bpag_vk_soll_netto decimal(18, 2) NULL,
    bpag_vk_soll_brutto decimal(18, 2) NULL,
    bpag_liefzeit datetime NULL,
    bpag_statusWE tinyint NULL,
    bpag_key_prak int NULL,
    bpag_key_vert int NULL,
    bpag_key_akez int NULL,
    bpag_geprueft datetime NULL,
    bpag_editdat datetime NULL
)

CREATE TABLE dbo.bafs (
    bafs_mandant tinyint NOT NULL,
    bafs_bestnr int NOT NULL,
    bafs_lfd_nr smallint NOT NULL,
    bafs_key_agru int NOT NULL,
    bafs_key_aaus tinyint NOT NULL,
    bafs_pos_ref tinyint NOT NULL,
    bafs_fs_nr tinyint NULL,
    bafs_fs_name varchar(30) NULL,
    bafs_menge decimal(18, 2) NULL,
    bafs_statusBEST tinyint NULL,
    bafs_ean varchar(13) NULL
)

CREATE TABLE dbo.bpla (
    bpla_mandant tinyint NOT NULL,
    bpla_bestnr int NOT NULL,
    bpla_lfd_nr smallint NOT NULL,
    bpla_key_agru int NOT NULL,
    bpla_key_aaus tinyint NOT NULL,
    bpla_key_fili int NOT NULL,
    bpla_pos_ref tinyint NOT NULL,
    bpla_auftragsnr_lieferant varchar(30) NULL
)

CREATE TABLE dbo.wkop (
    wkop_mandant tinyint NOT NULL,
    wkop_key_wkop int NOT NULL,
    wkop_key_lief int NULL,
    wkop_lieferschein_lief varchar(35) NULL,
    wkop_Eingangsdatum datetime NULL,
    wkop_rechn_nr varchar(50) NULL,
    wkop_Rechn_dat datetime NULL,
    wkop_beig varchar(3) NULL
)

CREATE TABLE dbo.wpar (
    wpar_mandant tinyint NOT NULL,
    wpar_key_wkop int NOT NULL,
    wpar_key_wpar smallint NOT NULL,
    wpar_key_agru int NOT NULL,
    wpar_key_aaus tinyint NOT NULL
)

CREATE TABLE dbo.wpag (
    wpag_mandant tinyint NOT NULL,
    wpag_key_wkop int NOT NULL,
    wpag_key_wpar smallint NOT NULL,
    wpag_key_wpag int NOT NULL,
    wpag_key_fili int NOT NULL,
    wpag_pos_ref tinyint NOT NULL,
    wpag_menge int NULL,
    wpag_bestnr int NULL,
    wpag_lfd_nr smallint NULL,
    wpag_editor smallint NULL,
    wpag_editdat datetime NULL,
    wpag_kosten decimal(18, 2) NULL,
    wpag_kosten_anlage decimal(18, 2) NULL,
    wpag_ek_netto decimal(18, 2) NULL,
    wpag_ek_netto_anlage decimal(18, 2) NULL,
    wpag_ek_brutto decimal(18, 2) NULL,
    wpag_ek_brutto_anlage decimal(18, 2) NULL,
    wpag_key_vert int NULL,
    wpag_verteilt bit NULL,
    wpag_key_akez int NULL
)

CREATE TABLE dbo.wezi (
    wezi_mandant tinyint NOT NULL,
    wezi_key_wkop int NOT NULL,
    wezi_key_wpar smallint NOT NULL,
    wezi_key_wpag int NOT NULL,
    wezi_menge int NULL
)

CREATE TABLE dbo.bebw (
    bebw_mandant tinyint NOT NULL,
    bebw_key_wkop int NOT NULL,
    bebw_key_wpag int NULL,
    bebw_key_agru int NOT NULL,
    bebw_key_aaus tinyint NOT NULL,
    bebw_key_fili int NOT NULL,
    bebw_pos_ref tinyint NOT NULL,
    bebw_EK_Preis_Netto decimal(18, 2) NULL,
    bebw_EK_Preis_Brutto decimal(18, 2) NULL,
    bebw_ek_kosten decimal(18, 2) NULL,
    bebw_vk_soll_netto decimal(18, 2) NULL,
    bebw_vk_soll_brutto decimal(18, 2) NULL,
    bebw_key_saison_dispo smallint NULL
)

CREATE TABLE dbo.dadk (
    dadk_mandant tinyint NOT NULL,
    dadk_key_dadk int NOT NULL,
    dadk_key_lief int NULL,
    dadk_key_fili int NULL,
    dadk_lieferdatum datetime NULL
)

CREATE TABLE dbo.dadp (
    dadp_mandant tinyint NOT NULL,
    dadp_key_dadp int NOT NULL,
    dadp_key_dadk int NULL,
    dadp_key_agru int NULL,
    dadp_key_aaus tinyint NULL,
    dadp_pos_ref tinyint NULL,
    dadp_bestnr int NULL,
    dadp_best_lfd_nr smallint NULL,
    dadp_best_key_fili int NULL,
    dadp_key_wkop int NULL,
    dadp_key_wpar smallint NULL,
    dadp_key_wpag int NULL,
    dadp_menge int NULL,
    dadp_we_menge int NULL,
    dadp_best_menge int NULL,
    dadp_status tinyint NULL,
    dadp_paketnummer nvarchar(35) NULL,
    dadp_lieferscheinnummer nvarchar(50) NULL,
    dadp_referenznummer nvarchar(50) NULL,
    dadp_ean varchar(50) NULL,
    dadp_editor smallint NULL,
    dadp_editdat datetime NULL
)

CREATE TABLE dbo.vert (
    vert_mandant tinyint NOT NULL,
    vert_key_vert int NOT NULL,
    vert_bez varchar(800) NULL
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(18, 0) NULL,
    fili_kurz varchar(20) NULL,
    fili_land varchar(3) NULL
    aaus_herst_anr varchar(30) NULL,
    aaus_sohle varchar(10) NULL,
    aaus_absa varchar(10) NULL,
    aaus_futter varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_form varchar(10) NULL,
    aaus_farbe varchar(10) NULL,
    aaus_matr varchar(10) NULL,
    aaus_form varchar(10) NULL,
    aaus_absa varchar(10) NULL,
    aaus_sohle varchar(10) NULL,
    aaus_futter varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_lagerplatz varchar(10) NULL,
    aaus_aktion varchar(10) NULL,
    aaus_bild_name varchar(100) NULL,
    aaus_editor smallint NULL,
    aaus_editdat datetime NULL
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

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg smallint NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10) NULL,
    grps_druck varchar(10) NULL
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus tinyint NOT NULL,
    abes_pos_ref tinyint NOT NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_lief decimal(18, 0) NULL,
    lief_kurz varchar(20) NULL
    lief_kurz varchar(30) NULL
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
    sais_von datetime NULL
CREATE TABLE dbo.mand (
    mand_mandant tinyint NOT NULL,
    mand_name varchar(40) NULL
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL,
    mans_vertriebskundennr varchar(20) NULL,
    mans_hauswaer varchar(4) NULL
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

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(10) NOT NULL,
    weit_bez varchar(30) NULL
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison smallint NOT NULL,
    sais_saison varchar(10) NULL,
    sais_bez varchar(30) NULL
)

CREATE TABLE dbo.trmk (
    trmk_mandant tinyint NOT NULL,
    trmk_Trademark varchar(10) NOT NULL,
    trmk_Bez varchar(30) NULL
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg smallint NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10) NULL,
    grps_druck varchar(10) NULL,
    grps_originalgroesse varchar(10) NULL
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
    arek_netto decimal(18, 2) NULL,
    arek_ek_lief decimal(18, 2) NULL,
    arek_brutto decimal(18, 2) NULL,
    arek_Kosten decimal(18, 2) NULL,
    arek_ek_waer varchar(4) NULL,
    arek_kurs decimal(18, 4) NULL,
    arek_key_prak int NULL
    arek_brutto decimal(18, 2) NULL
)

CREATE TABLE dbo.arvk (
    arvk_mandant tinyint NOT NULL,
    arvk_key_agru int NOT NULL,
    arvk_key_aaus tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_pos_ref tinyint NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_soll decimal(18, 2) NULL,
    arvk_vk_akt decimal(18, 2) NULL
)

CREATE TABLE dbo.diku (
    diku_mandant tinyint NOT NULL,
    diku_key_diku int NOT NULL,
    diku_key_kund int NULL,
    diku_ansart smallint NULL,
    diku_bestnr int NULL,
    diku_lfdnr smallint NULL,
    diku_key_agru int NULL,
    diku_key_aaus tinyint NULL,
    diku_pos_ref tinyint NULL,
    diku_key_fili int NULL,
    diku_menge int NULL
)

CREATE TABLE dbo.kund (
    kund_mandant tinyint NOT NULL,
    kund_key_kund int NOT NULL,
    kund_kund decimal(18, 0) NULL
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
    adre_firma2 varchar(40) NULL
)

CREATE TABLE dbo.adrek (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart smallint NOT NULL,
    adre_kategorie tinyint NULL,
    adre_name1 varbinary(max) NULL,
    adre_name2 varbinary(max) NULL,
    adre_firma varbinary(max) NULL,
    adre_firma2 varbinary(max) NULL
)

CREATE TABLE dbo.bldi (
    bldi_key_diku int NOT NULL,
    bldi_key_blgk int NOT NULL
)

CREATE TABLE dbo.blgk (
    blgk_key_blgk int NOT NULL,
    blgk_belegnummer varchar(20) NULL
)

CREATE TABLE dbo.bkor (
    bkor_mandant tinyint NOT NULL,
    bkor_key_agru int NOT NULL,
    bkor_key_aaus tinyint NOT NULL,
    bkor_key_fili int NOT NULL,
    bkor_pos_ref tinyint NOT NULL,
    bkor_bestandsart varchar(1) NULL,
    bkor_buchart smallint NULL,
    bkor_menge int NULL,
    bkor_ek_wert decimal(18, 2) NULL,
    bkor_vk_wert decimal(18, 2) NULL,
    bkor_vk_reduzierung decimal(18, 2) NULL,
    bkor_redu_kz tinyint NULL,
    bkor_budat datetime NULL,
    bkor_anr varchar(20) NULL,
    bkor_key_lief int NULL,
    bkor_key_saison_agru smallint NULL,
    bkor_warengrp varchar(10) NULL,
    bkor_gg smallint NULL,
    bkor_risiko varchar(10) NULL,
    bkor_branche varchar(10) NULL,
    bkor_erlebnis varchar(10) NULL,
    bkor_lagerplatz varchar(10) NULL,
    bkor_farbe varchar(10) NULL,
    bkor_matr varchar(10) NULL,
    bkor_form varchar(10) NULL,
    bkor_weite varchar(10) NULL,
    bkor_absa varchar(10) NULL,
    bkor_sohle varchar(10) NULL,
    bkor_futter varchar(10) NULL,
    bkor_jzkz tinyint NULL,
    bkor_memo varchar(max) NULL,
    bkor_libez varchar(30) NULL,
    bkor_katalognr varchar(30) NULL,
    bkor_lianr varchar(30) NULL,
    bkor_editor smallint NULL,
    bkor_editdat datetime NULL,
    bkor_vk_wert_netto decimal(18, 2) NULL,
    bkor_vk_reduzierung_netto decimal(18, 2) NULL,
    bkor_ek_brutto decimal(18, 2) NULL,
    bkor_key_gebe int NULL,
    bkor_fkat varchar(10) NULL,
    bkor_ferl varchar(10) NULL,
    bkor_fhpt varchar(10) NULL,
    bkor_funt varchar(10) NULL,
    bkor_vk_auswert_brutto decimal(18, 2) NULL,
    bkor_vk_auswert_netto decimal(18, 2) NULL,
    bkor_mwst_wert decimal(18, 2) NULL,
    bkor_trademark varchar(10) NULL,
    bkor_fedas varchar(40) NULL,
    bkor_anlageeditor smallint NULL
)

CREATE TABLE dbo.vlog (
    vlog_id int IDENTITY(1, 1) NOT NULL,
    vlog_mandant tinyint NOT NULL,
    vlog_pos_ref tinyint NOT NULL,
    vlog_key_fili int NOT NULL,
    vlog_bpag_bestnr int NULL,
    vlog_bpag_lfd_nr smallint NULL,
    vlog_bpag_key_aaus tinyint NULL,
    vlog_bpag_key_agru int NULL,
    vlog_key_wpag int NULL,
    vlog_bpag_key_vert_alt int NULL,
    vlog_bpag_key_vert_neu int NULL,
    vlog_wpag_key_vert_alt int NULL,
    vlog_wpag_key_vert_neu int NULL,
    vlog_editor int NULL,
    vlog_editdat datetime NULL
    arvk_vk_soll decimal(18, 2) NULL
    mans_key_mans int NOT NULL,
    mans_brief_firmenlogo varchar(255) NULL
)
