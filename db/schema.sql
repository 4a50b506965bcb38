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
    agru_libez varchar(40) NULL,
    agru_gg smallint NULL,
    agru_key_lief int NULL,
    agru_key_saison smallint NULL,
    agru_warengrp varchar(10) NULL,
    agru_trademark varchar(10) NULL,
    agru_deldat datetime NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_bild_name varchar(100) NULL,
    aaus_lagerplatz varchar(20) NULL,
    aaus_farbe varchar(10) NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_kurz varchar(30) NULL
)

CREATE TABLE dbo.lage (
    lage_mandant tinyint NOT NULL,
    lage_lagerplatz varchar(20) NOT NULL
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg smallint NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_int_pos smallint NULL,
    grps_druck varchar(10) NULL
)

CREATE TABLE dbo.aean (
    aean_mandant tinyint NOT NULL,
    aean_key_agru int NOT NULL,
    aean_key_aaus tinyint NOT NULL,
    aean_pos_ref tinyint NOT NULL,
    aean_ean13_bereinigt varchar(20) NULL
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint NOT NULL,
    arek_key_agru int NOT NULL,
    arek_key_aaus tinyint NOT NULL,
    arek_pos_ref tinyint NOT NULL,
    arek_ab datetime NOT NULL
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

CREATE TABLE dbo.trmk (
    trmk_mandant tinyint NOT NULL,
    trmk_Trademark varchar(10) NOT NULL,
    trmk_Bez varchar(30) NULL
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe varchar(10) NOT NULL,
    farb_bez varchar(30) NULL
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(18, 0) NULL,
    fili_kurz varchar(30) NULL,
    fili_deldat datetime NULL,
    fili_deleditor smallint NULL
)

CREATE TABLE dbo.epza (
    epza_mandant tinyint NOT NULL,
    epza_barcode_etikett varchar(30) NOT NULL,
    epza_key_agru int NOT NULL,
    epza_key_aaus tinyint NOT NULL,
    epza_pos_ref tinyint NOT NULL,
    epza_key_fili int NOT NULL,
    epza_barcode_artikel varchar(30) NULL,
    epza_editor smallint NOT NULL,
    epza_editdat datetime NOT NULL
)

CREATE TABLE dbo.epap (
    epap_mandant tinyint NOT NULL,
    epap_key_fili int NOT NULL,
    epap_nummer tinyint NOT NULL,
    epap_id varchar(50) NULL,
    epap_adresse varchar(255) NULL,
    epap_benutzer varchar(50) NULL,
    epap_passwort varchar(50) NULL,
    epap_editor smallint NOT NULL,
    epap_editdat datetime NOT NULL
)

CREATE TABLE dbo.lsbp (
    lsbp_mandant tinyint NOT NULL,
    lsbp_key_lsbk int NOT NULL,
    lsbp_key_lsbp smallint NOT NULL,
    lsbp_key_fili_von int NOT NULL,
    lsbp_key_fili_an int NULL,
    lsbp_key_agru int NOT NULL,
    lsbp_key_aaus tinyint NOT NULL,
    lsbp_ls_artikel varchar(20) NULL,
    lsbp_pos_ref tinyint NOT NULL,
    lsbp_menge int NOT NULL,
    lsbp_menge_offen int NOT NULL,
    lsbp_bkor_nummer int NULL,
    lsbp_editor smallint NOT NULL,
    lsbp_editdat datetime NOT NULL,
    lsbp_anlagedatum datetime NOT NULL,
    lsbp_anlageeditor smallint NOT NULL
)

CREATE TABLE dbo.lsbk (
    lsbk_mandant tinyint NOT NULL,
    lsbk_djobnr int NOT NULL,
    lsbk_key_lsbk int NOT NULL,
    lsbk_ls_benutzer varchar(20) NULL,
    lsbk_status tinyint NOT NULL,
    lsbk_editor smallint NOT NULL,
    lsbk_editdat datetime NOT NULL
)

CREATE TABLE dbo.lsbd (
    lsbd_mandant tinyint NOT NULL,
    lsbd_djobnr int NOT NULL,
    lsbd_ls_artikel varchar(20) NOT NULL,
    lsbd_editor smallint NOT NULL,
    lsbd_editdat datetime NOT NULL
)

CREATE TABLE dbo.bkor (
    bkor_mandant tinyint NOT NULL,
    bkor_nummer int NOT NULL,
    bkor_bebw_nummer int NULL,
    bkor_buchart tinyint NOT NULL,
    bkor_budat datetime NOT NULL
)

CREATE TABLE dbo.benu (
    benu_userid smallint NOT NULL,
    benu_login varchar(30) NULL
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison smallint NOT NULL
)
