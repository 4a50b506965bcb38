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

CREATE TABLE dbo.mand (
    mand_mandant tinyint NOT NULL,
    mand_name varchar(40) NULL
)

CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL,
    mans_key_mans int NOT NULL,
    mans_brief_firmenlogo varchar(255) NULL
)
