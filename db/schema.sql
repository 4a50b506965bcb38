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
    agru_deldat datetime,
    agru_key_lief_bevorzugt int,
    agru_key_lief_gh int,
    agru_key_herst int,
    agru_risiko varchar(10),
    agru_jzkz tinyint,
    agru_praemie varchar(10),
    agru_ursprungsland varchar(2),
    agru_schaufensterartikel bit,
    agru_editor smallint,
    agru_deleditor smallint,
    agru_valuta int,
    agru_key_gebe int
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
    aaus_bild_name varchar(255),
    aaus_aktion varchar(10),
    aaus_editor smallint,
    aaus_editdat datetime,
    aaus_lagernum decimal(18, 0),
    aaus_abschlag decimal(18, 2),
    aaus_onlineartikel bit,
    aaus_lief_ausf varchar(30),
    aaus_anrverein varchar(30),
    aaus_vere_ausf varchar(30),
    aaus_herst_ausf varchar(30),
    aaus_war_eing_dat datetime,
    aaus_OrderNr varchar(30),
    aaus_lianr_bereinigt varchar(30),
    aaus_OrderNr_bereinigt varchar(30),
    aaus_katalognr varchar(30)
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
    grps_int_pos smallint,
    grps_originalgroesse varchar(10)
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint,
    abes_key_agru int,
    abes_key_aaus tinyint,
    abes_pos_ref tinyint,
    abes_key_fili int,
    abes_m_bestand decimal(18, 2),
    abes_min_best int,
    abes_max_best int,
    abes_m_dispo int,
    abes_m_eingang int,
    abes_m_bestellt int,
    abes_m_transfer int,
    abes_m_leihgabe int,
    abes_m_verkauft int
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint,
    lief_key_lief int,
    lief_kurz varchar(30),
    lief_lief decimal(18, 0),
    lief_rechkontrol_aktiv bit,
    lief_ilnummer varchar(13),
    lief_mbw decimal(18, 2),
    lief_verein varchar(12),
    lief_retouren_konditionen varchar(200),
    lief_retouren_mwst smallint,
    lief_vertrauenslimit decimal(18, 2),
    lief_mit_vertrauenslimit bit,
    lief_ansart_retoure smallint,
    lief_waer varchar(3),
    lief_edem_empf decimal(18, 0),
    lief_edem_abse decimal(18, 0),
    lief_edi_abrufart bit,
    lief_key_mkto_abruf int,
    lief_key_mkto_versand int,
    lief_ek_abwicklung varchar(10)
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
    sais_von datetime,
    sais_bez varchar(30)
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint,
    mans_vertriebskundennr varchar(20),
    mans_hauswaer varchar(4),
    mans_key_mans int,
    mans_brief_firmenlogo varchar(255),
    mans_land varchar(3)
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint,
    mwst_key_mwkz smallint,
    mwst_ab datetime,
    mwst_proz decimal(18, 4),
    mwst_land varchar(3)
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
    grga_gg_herkunft varchar(10),
    grga_bez varchar(30)
)

CREATE TABLE dbo.lage (
    lage_mandant tinyint,
    lage_lagerplatz varchar(20),
    lage_bez varchar(30)
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint,
    arek_key_agru int,
    arek_key_aaus tinyint,
    arek_pos_ref tinyint,
    arek_ab datetime,
    arek_brutto decimal(18, 2),
    arek_netto decimal(18, 2),
    arek_ek_lief decimal(18, 2),
    arek_kurs decimal(18, 4),
    arek_kosten decimal(18, 2),
    arek_ek_waer varchar(4),
    arek_key_prak int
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
    arvk_mond decimal(18, 2),
    arvk_aufs decimal(18, 2)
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
    fili_deleditor smallint,
    fili_land varchar(3),
    fili_onlinefiliale bit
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
    bkor_budat datetime,
    bkor_key_agru int,
    bkor_key_aaus tinyint,
    bkor_key_fili int,
    bkor_bestandsart varchar(1),
    bkor_menge decimal(18, 2),
    bkor_ek_brutto decimal(18, 2),
    bkor_ek_netto decimal(18, 2),
    bkor_vk_auswert_brutto decimal(18, 2),
    bkor_vk_auswert_netto decimal(18, 2),
    bkor_vk_soll_brutto decimal(18, 2),
    bkor_vk_soll_netto decimal(18, 2),
    bkor_vk_akt_brutto decimal(18, 2),
    bkor_vk_akt_netto decimal(18, 2),
    bkor_vk_ist_brutto decimal(18, 2),
    bkor_vk_ist_netto decimal(18, 2),
    bkor_pos_ref tinyint,
    bkor_ek_wert decimal(18, 2),
    bkor_vk_wert decimal(18, 2),
    bkor_vk_reduzierung decimal(18, 2),
    bkor_redu_kz tinyint,
    bkor_anr varchar(20),
    bkor_key_lief int,
    bkor_key_saison_agru smallint,
    bkor_warengrp varchar(10),
    bkor_gg smallint,
    bkor_risiko varchar(10),
    bkor_branche varchar(10),
    bkor_erlebnis varchar(10),
    bkor_lagerplatz varchar(10),
    bkor_farbe varchar(10),
    bkor_matr varchar(10),
    bkor_form varchar(10),
    bkor_weite varchar(10),
    bkor_absa varchar(10),
    bkor_sohle varchar(10),
    bkor_futter varchar(10),
    bkor_jzkz tinyint,
    bkor_memo varchar(max),
    bkor_libez varchar(30),
    bkor_katalognr varchar(30),
    bkor_lianr varchar(30),
    bkor_editor smallint,
    bkor_editdat datetime,
    bkor_vk_wert_netto decimal(18, 2),
    bkor_vk_reduzierung_netto decimal(18, 2),
    bkor_key_gebe int,
    bkor_fkat varchar(10),
    bkor_ferl varchar(10),
    bkor_fhpt varchar(10),
    bkor_funt varchar(10),
    bkor_mwst_wert decimal(18, 2),
    bkor_trademark varchar(10),
    bkor_fedas varchar(40),
    bkor_anlageeditor smallint
)

CREATE TABLE dbo.benu (
    benu_userid smallint,
    benu_login varchar(30),
    benu_name varchar(60),
    benu_telefon varchar(30),
    benu_email varchar(80)
)

CREATE TABLE dbo.adre (
    adre_mandant tinyint,
    adre_key_adre int,
    adre_typ tinyint,
    adre_ansart smallint,
    adre_kategorie tinyint,
    adre_name1 varchar(40),
    adre_name2 varchar(40),
    adre_firma varchar(40),
    adre_firma2 varchar(40),
    adre_strasse varchar(40),
    adre_plz varchar(10),
    adre_ort varchar(40),
    adre_land varchar(3),
    adre_anre decimal(18, 0),
    adre_telefon char(16),
    adre_email char(80),
    adre_titel varchar(20),
    adre_pofa char(20),
    adre_plzpofa char(8),
    adre_pofa_ort varchar(30),
    adre_hausnummer varchar(15),
    adre_infix varchar(15),
    adre_Initials varchar(15),
    adre_telefax varchar(16),
    adre_Mobiltel varchar(16)
)

CREATE TABLE dbo.opti (
    opti_mandant tinyint,
    opti_option int,
    opti_wert varchar(255)
)

CREATE TABLE dbo.bank (
    bank_mandant tinyint,
    bank_key_bank int,
    bank_typ tinyint,
    bank_name varchar(40),
    bank_iban varchar(34),
    bank_bic varchar(11),
    bank_deldat datetime
)

CREATE TABLE dbo.bpar (
    bpar_mandant tinyint,
    bpar_bestnr int,
    bpar_key_agru int,
    bpar_key_aaus tinyint,
    bpar_lfd_nr smallint,
    bpar_waer varchar(3),
    bpar_kurs decimal(18, 4),
    bpar_statusWe tinyint,
    bpar_liefzeit datetime,
    bpar_valuta int,
    bpar_fs_eannr varchar(13),
    bpar_fs_name varchar(30),
    bpar_fs_nr tinyint,
    bpar_fs_anzahl int,
    bpar_editor smallint,
    bpar_editdat datetime
)

CREATE TABLE dbo.bpag (
    bpag_mandant tinyint,
    bpag_bestnr int,
    bpag_key_agru int,
    bpag_key_aaus tinyint,
    bpag_lfd_nr smallint,
    bpag_pos_ref tinyint,
    bpag_key_fili int,
    bpag_menge decimal(18, 2),
    bpag_eing_menge decimal(18, 2),
    bpag_ek decimal(18, 2),
    bpag_ek_brutto decimal(18, 2),
    bpag_ek_kosten decimal(18, 2),
    bpag_vk_soll_brutto decimal(18, 2),
    bpag_liefzeit datetime,
    bpag_statusWE tinyint,
    bpag_ek_lief decimal(18, 2),
    bpag_vk_soll_netto decimal(18, 2),
    bpag_key_prak int,
    bpag_key_vert int,
    bpag_key_akez int,
    bpag_geprueft datetime,
    bpag_editdat datetime
)

CREATE TABLE dbo.mand (
    mand_mandant tinyint,
    mand_name varchar(40)
)

CREATE TABLE dbo.awal (
    awal_posnr int,
    awal_bonpos int,
    awal_bonnr int,
    awal_key_kast int,
    awal_kasse tinyint,
    awal_mandant tinyint,
    awal_key_fili int,
    awal_posart int,
    awal_key_pers int,
    awal_key_kund int,
    awal_key_agru int,
    awal_key_aaus tinyint,
    awal_pos_ref tinyint,
    awal_Groesse varchar(10),
    awal_anr varchar(30),
    awal_Menge int,
    awal_VK_Soll decimal(18, 2),
    awal_VK_Akt decimal(18, 2),
    awal_Rabatt varchar(10),
    awal_Rabatt_bet decimal(18, 2),
    awal_Redgru varchar(10),
    awal_Ausgabe_datum datetime,
    awal_Rueckgabe_datum datetime,
    awal_Offen bit,
    awal_Mahnungsnr varchar(10),
    awal_Editor smallint,
    awal_Editdat datetime,
    awal_menge_offen int,
    awal_BestNr int,
    awal_Best_lfd_nr smallint,
    awal_bebw_nummer int,
    awal_key_blgk int,
    awal_belegnummer varchar(20),
    awal_key_kdap int
)

CREATE TABLE dbo.furn (
    furn_mandant tinyint,
    furn_furnitur int,
    furn_bez varchar(60)
)

CREATE TABLE dbo.kund (
    kund_mandant tinyint,
    kund_key_kund int,
    kund_kund decimal(18, 0),
    kund_kurz varchar(12)
)

CREATE TABLE dbo.kudu (
    kudu_mandant tinyint,
    kudu_alter_key_kund int,
    kudu_neuer_key_kund int
)

CREATE TABLE dbo.pers (
    pers_mandant tinyint,
    pers_key_pers int,
    pers_pers decimal(18, 0),
    pers_kurz varchar(30)
)

CREATE TABLE dbo.adrek (
    adre_mandant tinyint,
    adre_key_adre int,
    adre_typ tinyint,
    adre_ansart tinyint,
    adre_anre decimal(18, 0),
    adre_ort varbinary(max),
    adre_telefon varbinary(max),
    adre_email varbinary(max),
    adre_firma varbinary(max),
    adre_firma2 varbinary(max),
    adre_titel varbinary(max),
    adre_name1 varbinary(max),
    adre_name2 varbinary(max),
    adre_pofa varbinary(max),
    adre_plzpofa varbinary(max),
    adre_pofa_ort varbinary(max),
    adre_strasse varbinary(max),
    adre_Hausnummer varbinary(max),
    adre_plz varbinary(max),
    adre_land varchar(3),
    adre_infix varbinary(max),
    adre_Initials varbinary(max),
    adre_kategorie tinyint,
    adre_telefax varbinary(max),
    adre_Mobiltel varbinary(max)
)

CREATE TABLE dbo.land (
    land_mandant tinyint,
    land_land varchar(3),
    land_bez varchar(30)
)

CREATE TABLE dbo.kdap (
    kdap_mandant tinyint,
    kdap_key_kund int,
    kdap_key_kdap int,
    kdap_name nvarchar(120),
    kdap_position nvarchar(50),
    kdap_deldat datetime
)

CREATE TABLE dbo.anre (
    anre_mandant tinyint,
    anre_anre decimal(18, 0),
    anre_kurz varchar(30)
)

CREATE TABLE dbo.anrek (
    anre_mandant tinyint,
    anre_anre decimal(18, 0),
    anre_kurz varbinary(max)
)

CREATE TABLE dbo.kare (
    kare_bonpos int,
    kare_bonnr int,
    kare_key_kast int,
    kare_kasse tinyint,
    kare_mandant tinyint,
    kare_key_fili int,
    kare_redgru varchar(10),
    kare_redgru_betrag decimal(18, 2),
    kare_aktion varchar(10),
    kare_aktion_betrag decimal(18, 2),
    kare_editor smallint,
    kare_editdat datetime
)

CREATE TABLE dbo.kabt (
    kabt_mandant tinyint,
    kabt_key_fili int,
    kabt_kasse tinyint,
    kabt_key_kast int,
    kabt_lfdnr int,
    kabt_bonnr varchar(30),
    kabt_key_kund int,
    kabt_artikel varchar(max),
    kabt_personal varchar(max),
    kabt_gutscheine varchar(max),
    kabt_bontext varchar(max),
    kabt_status tinyint,
    kabt_editor smallint,
    kabt_editdat datetime
)

CREATE TABLE dbo.kabk (
    kabk_mandant tinyint,
    kabk_key_fili int,
    kabk_kasse tinyint,
    kabk_key_kast int,
    kabk_bonnr int,
    kabk_datum datetime,
    kabk_key_kund int,
    kabk_ansart smallint
)

CREATE TABLE dbo.kabp (
    kabp_mandant tinyint,
    kabp_key_fili int,
    kabp_kasse tinyint,
    kabp_key_kast int,
    kabp_bonnr int,
    kabp_key_agru int,
    kabp_key_aaus tinyint,
    kabp_pos_ref tinyint,
    kabp_bonpos smallint,
    kabp_groesse varchar(10),
    kabp_vkist_hauswaer decimal(18, 2),
    kabp_menge int
)

CREATE TABLE dbo.kabz (
    kabz_mandant tinyint,
    kabz_key_fili int,
    kabz_kasse tinyint,
    kabz_key_kast int,
    kabz_bonnr int,
    kabz_key_guts int
)

CREATE TABLE dbo.guts (
    guts_mandant tinyint,
    guts_key_guts int,
    guts_nummer varchar(30),
    guts_Betrag_erstellt decimal(18, 2),
    guts_Betrag_eingeloest decimal(18, 2),
    guts_Bemerkung varchar(200),
    guts_erzeugt datetime,
    guts_eingeloest datetime
)

CREATE TABLE dbo.kass (
    kass_mandant tinyint,
    kass_key_fili int,
    kass_kasse tinyint,
    kass_bez varchar(30)
)

CREATE TABLE dbo.mwkz (
    mwkz_mandant tinyint,
    mwkz_key_mwkz int,
    mwkz_bez varchar(30)
)

CREATE TABLE dbo.mpak (
    mpak_mandant tinyint,
    mpak_key_mpak int,
    mpak_nummer int,
    mpak_status tinyint,
    mpak_bez varchar(50),
    mpak_von datetime,
    mpak_bis datetime,
    mpak_memo varchar(max),
    mpak_filter varchar(max),
    mpak_vk_aenderung tinyint,
    mpak_ohne_bestand_laden bit,
    mpak_anlagedatum datetime,
    mpak_uebernahmedatum datetime,
    mpak_alle_umsaetze_anzeigen bit,
    mpak_alle_marktplaetze_anzeigen bit,
    mpak_aq_von decimal(18, 2),
    mpak_aq_bis decimal(18, 2),
    mpak_profitability_von decimal(18, 2),
    mpak_profitability_bis decimal(18, 2),
    mpak_retourenquote_von decimal(18, 2),
    mpak_retourenquote_bis decimal(18, 2),
    mpak_nos tinyint,
    mpak_aktive_artikel_in_mapl bit,
    mpak_vk_akt_von decimal(18, 2),
    mpak_vk_akt_bis decimal(18, 2),
    mpak_maxbestand int,
    mpak_editor smallint,
    mpak_editdat datetime,
    mpak_deldat datetime,
    mpak_deleditor smallint,
    mpak_sortierung varchar(200),
    mpak_ek_netto_aenderung_groesser decimal(18, 2),
    mpak_vk_soll_aenderung_groesser decimal(18, 2),
    mpak_ek_netto_aenderung_seit datetime,
    mpak_vk_soll_aenderung_seit datetime,
    mpak_zeitraum_von datetime,
    mpak_zeitraum_bis datetime,
    mpak_uebernahme_von datetime,
    mpak_uebernahme_bis datetime
)

CREATE TABLE dbo.mpap (
    mpap_mandant tinyint,
    mpap_key_mpak int,
    mpap_key_mpap int,
    mpap_key_agru int,
    mpap_key_aaus tinyint,
    mpap_pos_ref tinyint,
    mpap_key_mapl int,
    mpap_bestand decimal(18, 2),
    mpap_dispo decimal(18, 2),
    mpap_umsatz decimal(18, 2),
    mpap_umsatz_positiv decimal(18, 2),
    mpap_umsatz_onlinefilialen decimal(18, 2),
    mpap_preissprung bit,
    mpap_filialpreis bit,
    mpap_ek_brutto decimal(18, 2),
    mpap_ek_netto decimal(18, 2),
    mpap_rabatt decimal(18, 2),
    mpap_kalkulation decimal(18, 2),
    mpap_vk_soll decimal(18, 2),
    mpap_vk_redu decimal(18, 2),
    mpap_vk_mond decimal(18, 2),
    mpap_vk_next decimal(18, 2),
    mpap_vk_next_datum datetime,
    mpap_vk_neu decimal(18, 2),
    mpap_neu_kalkulation decimal(18, 2),
    mpap_vk_mp decimal(18, 2),
    mpap_vk_soll_diff_prozent decimal(18, 2),
    mpap_vk_soll_diff decimal(18, 2),
    mpap_ab_datum datetime,
    mpap_vkkond_preis decimal(18, 2),
    mpap_bester_preis decimal(18, 2),
    mpap_durchschnittspreis decimal(18, 2),
    mpap_anzahl int,
    mpap_orq_prozent decimal(18, 2),
    mpap_aq_prozent decimal(18, 2),
    mpap_prof_prozent decimal(18, 2),
    mpap_weggefallen_am datetime,
    mpap_editor smallint,
    mpap_editdat datetime
)

CREATE TABLE dbo.mppr (
    mppr_mandant tinyint,
    mppr_key_mppr int IDENTITY(1,1),
    mppr_key_agru int,
    mppr_key_aaus tinyint,
    mppr_key_mapl int,
    mppr_ab datetime,
    mppr_bis datetime,
    mppr_key_mpak int,
    mppr_vk_preis decimal(18, 2),
    mppr_editor smallint,
    mppr_editdat datetime,
    mppr_anlageeditor smallint,
    mppr_anlagedatum datetime,
    mppr_deldat datetime,
    mppr_deleditor smallint
)

CREATE TABLE dbo.mapl (
    mapl_mandant tinyint,
    mapl_key_mapl int,
    mapl_bezeichnung varchar(50)
)

CREATE TABLE dbo.pmak (
    pmak_mandant tinyint,
    pmak_key_pmak int,
    pmak_status tinyint,
    pmak_nummer int,
    pmak_bez varchar(50),
    pmak_von datetime,
    pmak_bis datetime,
    pmak_filialen varchar(max),
    pmak_aktionscode int,
    pmak_memo varchar(max),
    pmak_filter varchar(max),
    pmak_vk_aenderung tinyint,
    pmak_deaktivierte_laden bit,
    pmak_ohne_bestand_laden bit,
    pmak_anlagedatum datetime,
    pmak_editor smallint,
    pmak_editdat datetime,
    pmak_deldat datetime,
    pmak_deleditor smallint,
    pmak_filipreise_anlegen bit,
    pmak_alle_umsaetze_anzeigen bit,
    pmak_artikelanzeige_gruppierung tinyint,
    pmak_taeglich bit,
    pmak_aq_zeitraum_von datetime,
    pmak_aq_zeitraum_bis datetime,
    pmak_aq_von decimal(18, 2),
    pmak_aq_bis decimal(18, 2),
    pmak_profitability_von decimal(18, 2),
    pmak_profitability_bis decimal(18, 2),
    pmak_abgeschlossen_am datetime
)

CREATE TABLE dbo.acod (
    acod_mandant tinyint,
    acod_aktionscode int,
    acod_bez varchar(50)
)

CREATE TABLE dbo.pmap (
    pmap_mandant tinyint,
    pmap_key_pmak int,
    pmap_key_pmap int,
    pmap_key_agru int,
    pmap_key_aaus tinyint,
    pmap_pos_ref tinyint,
    pmap_editor smallint,
    pmap_editdat datetime,
    pmap_vk_neu decimal(18, 2),
    pmap_kalkulation_neu decimal(18, 2),
    pmap_deldat datetime,
    pmap_deleditor smallint,
    pmap_key_fili int,
    pmap_reduziert bit,
    pmap_vk_soll_start decimal(18, 2)
)

CREATE TABLE dbo.pmvk (
    pmvk_mandant tinyint,
    pmvk_key_pmak int,
    pmvk_key_pmap int,
    pmvk_key_pmvk int,
    pmvk_key_agru int,
    pmvk_key_aaus tinyint,
    pmvk_pos_ref tinyint,
    pmvk_key_fili int,
    pmvk_ab datetime,
    pmvk_bis datetime,
    pmvk_vk_akt decimal(18, 2),
    pmvk_kalkulation decimal(18, 2),
    pmvk_anlageeditor smallint,
    pmvk_anlagedatum datetime,
    pmvk_editor smallint,
    pmvk_editdat datetime,
    pmvk_taeglich bit
)

CREATE TABLE dbo.attr (
    attr_mandant tinyint,
    attr_key_agru int,
    attr_key_aaus tinyint,
    attr_vedes_lieferantenanr varchar(30),
    attr_festpreis bit,
    attr_vertriebsstatus varchar(10),
    attr_werbeartikel bit,
    attr_werbemittel varchar(30),
    attr_key_stkz int,
    attr_key_kond int,
    attr_geschlecht int,
    attr_key_anla int,
    attr_key_brei int,
    attr_key_einl int,
    attr_key_hoch int,
    attr_key_ofar int,
    attr_key_okat int,
    attr_key_omat int,
    attr_key_tief int,
    attr_key_wass int,
    attr_key_naen int,
    attr_key_nama int,
    attr_key_napl int,
    attr_key_napr int,
    attr_key_nave int,
    attr_key_serv int,
    attr_key_vart int,
    attr_vers_vers varchar(10),
    attr_farb_bez varchar(30),
    attr_matr_bez varchar(30),
    attr_bild_id decimal(18, 0),
    attr_vland varchar(3),
    attr_noei_eigenschaft varchar(30),
    attr_oss bit,
    attr_zugabe bit,
    attr_export_schuhe24 bit,
    attr_export_shopfair24 bit,
    attr_wasserdicht bit,
    attr_wechselfussbett bit,
    attr_ohne_bestand bit,
    attr_kein_etikett bit,
    attr_sortiert bit,
    attr_grosshandel bit,
    attr_kassen_service bit,
    attr_lieferzeit smallint,
    attr_bestand_demo smallint,
    attr_ek_abwicklung varchar(10),
    attr_masse varchar(30)
)

CREATE TABLE dbo.rvwp (
    rvwp_mandant tinyint,
    rvwp_key_agru int,
    rvwp_key_aaus tinyint,
    rvwp_versandkosten decimal(18, 2),
    rvwp_key_rvwp int,
    rvwp_retourenart smallint,
    rvwp_key_lief int,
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

CREATE TABLE dbo.stkz (
    stkz_mandant tinyint,
    stkz_key_stkz int,
    stkz_bez varchar(30),
    stkz_stkz varchar(10)
)

CREATE TABLE dbo.kond (
    kond_mandant tinyint,
    kond_key_kond int,
    kond_bez varchar(30),
    kond_kond varchar(10)
)

CREATE TABLE dbo.weit (
    weit_mandant tinyint,
    weit_weite varchar(10),
    weit_bez varchar(30)
)

CREATE TABLE dbo.wgru (
    wgru_mandant tinyint,
    wgru_warengrp varchar(10),
    wgru_bez varchar(30)
)

CREATE TABLE dbo.erle (
    erle_mandant tinyint,
    erle_erlebnis varchar(10),
    erle_bez varchar(30)
)

CREATE TABLE dbo.ivok (
    ivok_mandant tinyint,
    ivok_key_ivod int,
    ivok_key_ivok smallint,
    ivok_key_lief int,
    ivok_gln_lieferant varchar(13),
    ivok_erledigt bit,
    ivok_status tinyint,
    ivok_rechnungsnr_lief varchar(30),
    ivok_rechnungsdatum datetime,
    ivok_positionen int,
    ivok_menge int,
    ivok_ek_brutto decimal(18, 2),
    ivok_ek_netto decimal(18, 2),
    ivok_zuschlag decimal(18, 2),
    ivok_abschlag decimal(18, 2),
    ivok_betrag_mwst_halb decimal(18, 2),
    ivok_betrag_mwst_voll decimal(18, 2),
    ivok_betrag_brutto decimal(18, 2),
    ivok_umsatz_netto_mwst_voll decimal(18, 2),
    ivok_umsatz_netto_mwst_halb decimal(18, 2),
    ivok_umsatz_netto_mwst_ohne decimal(18, 2),
    ivok_editdat datetime
)

CREATE TABLE dbo.ivop (
    ivop_mandant tinyint,
    ivop_key_ivod int,
    ivop_key_ivok smallint,
    ivop_key_ivop smallint,
    ivop_key_agru int,
    ivop_key_aaus tinyint,
    ivop_pos_ref tinyint,
    ivop_ean varchar(13),
    ivop_bezeichnung varchar(60),
    ivop_artikelnr varchar(30),
    ivop_lieferschein_nr varchar(30),
    ivop_lieferscheindatum datetime,
    ivop_menge int,
    ivop_brutto decimal(18, 2),
    ivop_netto decimal(18, 2),
    ivop_kosten decimal(18, 2),
    ivop_status tinyint
)

CREATE TABLE dbo.wezi (
    wezi_mandant tinyint,
    wezi_key_wezi int,
    wezi_key_ivod int,
    wezi_key_ivok smallint,
    wezi_key_ivop smallint,
    wezi_key_wkop int,
    wezi_key_wpar smallint,
    wezi_key_wpag int,
    wezi_menge int,
    wezi_ek_brutto decimal(18, 2),
    wezi_ek_netto decimal(18, 2),
    wezi_anreizpraemie_betrag decimal(18, 2),
    wezi_kosten decimal(18, 2)
)

CREATE TABLE dbo.wkop (
    wkop_mandant tinyint,
    wkop_key_wkop int,
    wkop_key_lief int,
    wkop_lieferschein_lief varchar(30),
    wkop_Eingangsdatum datetime,
    wkop_beig varchar(30),
    wkop_rechn_nr varchar(50),
    wkop_Rechn_dat datetime
)

CREATE TABLE dbo.wpar (
    wpar_mandant tinyint,
    wpar_key_wkop int,
    wpar_key_wpar smallint,
    wpar_key_agru int,
    wpar_key_aaus tinyint
)

CREATE TABLE dbo.wpag (
    wpag_mandant tinyint,
    wpag_key_wkop int,
    wpag_key_wpar smallint,
    wpag_key_wpag int,
    wpag_key_fili int,
    wpag_pos_ref tinyint,
    wpag_menge decimal(18, 2),
    wpag_ek_brutto_anlage decimal(18, 2),
    wpag_ek_netto_anlage decimal(18, 2),
    wpag_kosten decimal(18, 2),
    wpag_key_akez int,
    wpag_bestnr int,
    wpag_lfd_nr smallint,
    wpag_editor smallint,
    wpag_editdat datetime,
    wpag_kosten_anlage decimal(18, 2),
    wpag_ek_netto decimal(18, 2),
    wpag_ek_brutto decimal(18, 2),
    wpag_key_vert int,
    wpag_verteilt bit
)

CREATE TABLE dbo.bkop (
    bkop_mandant tinyint,
    bkop_bestnr int,
    bkop_auftragsnr varchar(30),
    bkop_Auftrag_Lief varchar(30),
    bkop_key_lief int,
    bkop_bestellt datetime,
    bkop_gedruckt datetime,
    bkop_statusbest tinyint,
    bkop_statusWE tinyint,
    bkop_editdat datetime,
    bkop_beig varchar(10),
    bkop_art_edi tinyint,
    bkop_memo varchar(max),
    bkop_key_saison smallint,
    bkop_key_fili_Lieferort int,
    bkop_editor smallint
)

CREATE TABLE dbo.akti (
    akti_mandant tinyint,
    akti_aktion int,
    akti_ab datetime,
    akti_bis datetime
)

CREATE TABLE dbo.akpo (
    akpo_mandant tinyint,
    akpo_aktion int,
    akpo_key_agru int
)

CREATE TABLE dbo.nose (
    nose_mandant tinyint,
    nose_key_lief int,
    nose_aktiv bit,
    nose_start_datum datetime,
    nose_end_datum datetime,
    nose_artikel_startvorgang tinyint,
    nose_auswahl_ist_bestand bit,
    nose_dispo_ist_bestand bit,
    nose_bestand_tage_bis_lieferung smallint,
    nose_bestand_tage_lieferverzug smallint,
    nose_vpe_aufrunden bit,
    nose_vpe_rundungspos tinyint,
    nose_mindestauftragswert decimal(18, 2),
    nose_maximalauftragswert decimal(18, 2),
    nose_offene_auftraege_nutzen bit,
    nose_beig varchar(50),
    nose_liefertermin_heute_plus smallint,
    nose_datum_letzte_ausfuehrung datetime,
    nose_editor smallint,
    nose_editdat datetime,
    nose_anlagedatum datetime,
    nose_auftrag_anlegen_wenn_mindestwert_unterschritten bit,
    nose_auftrag_anlegen_wenn_maximalwert_ueberschritten bit,
    nose_frequenz tinyint,
    nose_montag bit,
    nose_dienstag bit,
    nose_mittwoch bit,
    nose_donnerstag bit,
    nose_freitag bit,
    nose_samstag bit,
    nose_sonntag bit,
    nose_sortiment_aufrunden bit,
    nose_key_fili_lieferort int
)

CREATE TABLE dbo.nosl (
    nosl_mandant tinyint,
    nosl_key_agru int,
    nosl_key_aaus tinyint,
    nosl_key_lief int,
    nosl_editor smallint,
    nosl_editdat datetime,
    nosl_ohne_startvorgang bit
)

CREATE TABLE dbo.nosm (
    nosm_mandant tinyint,
    nosm_key_lief int,
    nosm_aktiv bit,
    nosm_auswahl_ist_bestand bit,
    nosm_dispo_ist_bestand bit,
    nosm_bestand_tage_bis_lieferung smallint,
    nosm_bestand_tage_lieferverzug smallint,
    nosm_vpe_aufrunden bit,
    nosm_sortiment_aufrunden bit,
    nosm_pro_filiale_ein_auftrag bit,
    nosm_editor smallint,
    nosm_editdat datetime,
    nosm_anlagedatum datetime
)

CREATE TABLE dbo.anla (
    anla_mandant tinyint,
    anla_key_anla int,
    anla_anla varchar(10),
    anla_bez varchar(30)
)

CREATE TABLE dbo.brei (
    brei_mandant tinyint,
    brei_key_brei int,
    brei_brei varchar(10),
    brei_bez varchar(30)
)

CREATE TABLE dbo.einl (
    einl_mandant tinyint,
    einl_key_einl int,
    einl_einl varchar(10),
    einl_bez varchar(30)
)

CREATE TABLE dbo.hoch (
    hoch_mandant tinyint,
    hoch_key_hoch int,
    hoch_hoch varchar(10),
    hoch_bez varchar(30)
)

CREATE TABLE dbo.ofar (
    ofar_mandant tinyint,
    ofar_key_ofar int,
    ofar_ofar varchar(10),
    ofar_bez varchar(30)
)

CREATE TABLE dbo.okat (
    okat_mandant tinyint,
    okat_key_okat int,
    okat_okat varchar(10),
    okat_bez varchar(30)
)

CREATE TABLE dbo.omat (
    omat_mandant tinyint,
    omat_key_omat int,
    omat_omat varchar(10),
    omat_bez varchar(30)
)

CREATE TABLE dbo.tief (
    tief_mandant tinyint,
    tief_key_tief int,
    tief_tief varchar(10),
    tief_bez varchar(30)
)

CREATE TABLE dbo.wass (
    wass_mandant tinyint,
    wass_key_wass int,
    wass_wass varchar(10),
    wass_bez varchar(30)
)

CREATE TABLE dbo.naen (
    naen_mandant tinyint,
    naen_key_naen int,
    naen_naen varchar(10),
    naen_bez varchar(30)
)

CREATE TABLE dbo.nama (
    nama_mandant tinyint,
    nama_key_nama int,
    nama_nama varchar(10),
    nama_bez varchar(30)
)

CREATE TABLE dbo.napl (
    napl_mandant tinyint,
    napl_key_napl int,
    napl_napl varchar(10),
    napl_bez varchar(30)
)

CREATE TABLE dbo.napr (
    napr_mandant tinyint,
    napr_key_napr int,
    napr_napr varchar(10),
    napr_bez varchar(30)
)

CREATE TABLE dbo.nave (
    nave_mandant tinyint,
    nave_key_nave int,
    nave_nave varchar(10),
    nave_bez varchar(30)
)

CREATE TABLE dbo.serv (
    serv_mandant tinyint,
    serv_key_serv int,
    serv_serv varchar(10),
    serv_bez varchar(30)
)

CREATE TABLE dbo.vart (
    vart_mandant tinyint,
    vart_key_vart int,
    vart_vart varchar(10),
    vart_bez varchar(30)
)

CREATE TABLE dbo.absa (
    absa_mandant tinyint,
    absa_absa varchar(10),
    absa_bez varchar(30)
)

CREATE TABLE dbo.bran (
    bran_mandant tinyint,
    bran_branche varchar(10),
    bran_bez varchar(30)
)

CREATE TABLE dbo.form (
    form_mandant tinyint,
    form_form varchar(10),
    form_bez varchar(30)
)

CREATE TABLE dbo.futt (
    futt_mandant tinyint,
    futt_futter varchar(10),
    futt_bez varchar(30)
)

CREATE TABLE dbo.risi (
    risi_mandant tinyint,
    risi_risiko varchar(10),
    risi_bez varchar(30)
)

CREATE TABLE dbo.sohl (
    sohl_mandant tinyint,
    sohl_sohle varchar(10),
    sohl_bez varchar(30)
)

CREATE TABLE dbo.vers (
    vers_mandant tinyint,
    vers_vers varchar(10),
    vers_bez varchar(30)
)

CREATE TABLE dbo.ages (
    ages_mandant tinyint,
    ages_geschlecht int,
    ages_bez varchar(30)
)

CREATE TABLE dbo.fkat (
    fkat_fkat varchar(10),
    fkat_bez varchar(30)
)

CREATE TABLE dbo.ferl (
    ferl_fkat varchar(10),
    ferl_ferl varchar(10),
    ferl_bez varchar(30)
)

CREATE TABLE dbo.fhpt (
    fhpt_fkat varchar(10),
    fhpt_ferl varchar(10),
    fhpt_fhpt varchar(10),
    fhpt_bez varchar(30)
)

CREATE TABLE dbo.funt (
    funt_fkat varchar(10),
    funt_ferl varchar(10),
    funt_fhpt varchar(10),
    funt_funt varchar(10),
    funt_bez varchar(30)
)

CREATE TABLE dbo.liso (
    liso_iso_code_2 varchar(2),
    liso_land_bez varchar(30)
)

CREATE TABLE dbo.rvwb (
    rvwb_mandant tinyint,
    rvwb_key_rvwb int,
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

CREATE TABLE dbo.vere (
    vere_mandant tinyint,
    vere_key_lief int,
    vere_verein varchar(12)
)

CREATE TABLE dbo.tbst (
    tbst_mandant tinyint,
    tbst_key_tbst int,
    tbst_kategorie varchar(30),
    tbst_schluessel varchar(10),
    tbst_kuerzel varchar(10),
    tbst_bezeichnung varchar(60),
    tbst_text varchar(200)
)

CREATE TABLE dbo.reva (
    reva_mandant tinyint,
    reva_reva varchar(3),
    reva_bez varchar(30)
)

CREATE TABLE dbo.batb (
    batb_mandant tinyint,
    batb_key_blga int,
    batb_betreff varchar(200),
    batb_belegangaben varchar(500),
    batb_fusszeile varchar(500)
)

CREATE TABLE dbo.dean (
    dean_adre_typ tinyint,
    dean_key_dean int,
    dean_absenderzeile varchar(200),
    dean_anschrift varchar(500),
    dean_fusszeile varchar(500),
    dean_logo_ausrichtung smallint
)

CREATE TABLE dbo.noei (
    noei_mandant tinyint,
    noei_eigenschaft varchar(10),
    noei_bez varchar(30)
)

CREATE TABLE dbo.jzkz (
    jzkz_mandant tinyint,
    jzkz_jzkz tinyint,
    jzkz_bez varchar(30)
)

CREATE TABLE dbo.prae (
    prae_mandant tinyint,
    prae_praemie varchar(10)
)

CREATE TABLE dbo.ftext (
    ftext_mandant tinyint,
    ftext_fkat varchar(10),
    ftext_ferl varchar(10),
    ftext_fhpt varchar(10),
    ftext_funt varchar(10),
    ftext_bez varchar(60)
)

CREATE TABLE dbo.bebw (
    bebw_mandant tinyint,
    bebw_key_agru int,
    bebw_key_aaus tinyint,
    bebw_key_fili int,
    bebw_key_wkop int,
    bebw_key_wpag int,
    bebw_pos_ref tinyint,
    bebw_EK_Preis_Netto decimal(18, 2),
    bebw_EK_Preis_Brutto decimal(18, 2),
    bebw_ek_kosten decimal(18, 2),
    bebw_vk_soll_netto decimal(18, 2),
    bebw_vk_soll_brutto decimal(18, 2),
    bebw_key_saison_dispo smallint
)

CREATE TABLE dbo.edex (
    edex_mandant tinyint,
    edex_bestnr int,
    edex_gesendet datetime
)

CREATE TABLE dbo.beig (
    beig_mandant tinyint,
    beig_eigenschaft varchar(10),
    beig_bez varchar(30)
)

CREATE TABLE dbo.ambm (
    ambm_mandant tinyint,
    ambm_key_lief int,
    ambm_key_agru int,
    ambm_key_aaus tinyint,
    ambm_mindest_menge int
)

CREATE TABLE dbo.diku (
    diku_mandant tinyint,
    diku_key_diku int,
    diku_bestnr int,
    diku_key_agru int,
    diku_key_aaus tinyint,
    diku_lfdnr smallint,
    diku_key_fili int,
    diku_key_kund int,
    diku_ansart smallint,
    diku_pos_ref tinyint,
    diku_menge int
)

CREATE TABLE dbo.bldi (
    bldi_key_diku int,
    bldi_key_blgk int
)

CREATE TABLE dbo.blgk (
    blgk_key_blgk int,
    blgk_belegnummer varchar(20)
)

CREATE TABLE dbo.kubk (
    kubk_mandant tinyint,
    kubk_key_fili int,
    kubk_kasse tinyint,
    kubk_key_kast int,
    kubk_bonnr int,
    kubk_key_kund int
)

CREATE TABLE dbo.kubp (
    kubp_mandant tinyint,
    kubp_key_fili int,
    kubp_kasse tinyint,
    kubp_key_kast int,
    kubp_bonnr int,
    kubp_pos_ref tinyint,
    kubp_key_agru int,
    kubp_key_aaus tinyint,
    kubp_best_status tinyint
)

CREATE TABLE dbo.dlie (
    dlie_mandant tinyint,
    dlie_jobnr int,
    dlie_bkor_nummer int,
    dlie_editor smallint,
    dlie_editdat datetime
)

CREATE TABLE dbo.bafs (
    bafs_mandant tinyint,
    bafs_bestnr int,
    bafs_lfd_nr smallint,
    bafs_key_agru int,
    bafs_key_aaus tinyint,
    bafs_pos_ref tinyint,
    bafs_fs_nr tinyint,
    bafs_fs_name varchar(30),
    bafs_menge decimal(18, 2),
    bafs_statusBEST tinyint,
    bafs_ean varchar(13)
)

CREATE TABLE dbo.bpla (
    bpla_mandant tinyint,
    bpla_bestnr int,
    bpla_lfd_nr smallint,
    bpla_key_agru int,
    bpla_key_aaus tinyint,
    bpla_key_fili int,
    bpla_pos_ref tinyint,
    bpla_auftragsnr_lieferant varchar(30)
)

CREATE TABLE dbo.dadk (
    dadk_mandant tinyint,
    dadk_key_dadk int,
    dadk_key_lief int,
    dadk_key_fili int,
    dadk_lieferdatum datetime
)

CREATE TABLE dbo.dadp (
    dadp_mandant tinyint,
    dadp_key_dadp int,
    dadp_key_dadk int,
    dadp_key_agru int,
    dadp_key_aaus tinyint,
    dadp_pos_ref tinyint,
    dadp_bestnr int,
    dadp_best_lfd_nr smallint,
    dadp_best_key_fili int,
    dadp_key_wkop int,
    dadp_key_wpar smallint,
    dadp_key_wpag int,
    dadp_menge int,
    dadp_we_menge int,
    dadp_best_menge int,
    dadp_status tinyint,
    dadp_paketnummer nvarchar(35),
    dadp_lieferscheinnummer nvarchar(50),
    dadp_referenznummer nvarchar(50),
    dadp_ean varchar(50),
    dadp_editor smallint,
    dadp_editdat datetime
)

CREATE TABLE dbo.vert (
    vert_mandant tinyint,
    vert_key_vert int,
    vert_bez varchar(800)
)

CREATE TABLE dbo.vlog (
    vlog_id int IDENTITY(1, 1),
    vlog_mandant tinyint,
    vlog_pos_ref tinyint,
    vlog_key_fili int,
    vlog_bpag_bestnr int,
    vlog_bpag_lfd_nr smallint,
    vlog_bpag_key_aaus tinyint,
    vlog_bpag_key_agru int,
    vlog_key_wpag int,
    vlog_bpag_key_vert_alt int,
    vlog_bpag_key_vert_neu int,
    vlog_wpag_key_vert_alt int,
    vlog_wpag_key_vert_neu int,
    vlog_editor int,
    vlog_editdat datetime
)
