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

CREATE TABLE dbo.mpak (
    mpak_mandant tinyint NOT NULL,
    mpak_key_mpak int NOT NULL,
    mpak_nummer int NOT NULL,
    mpak_status tinyint NOT NULL,
    mpak_bez varchar(50) NULL,
    mpak_von datetime NOT NULL,
    mpak_bis datetime NULL,
    mpak_memo varchar(max) NULL,
    mpak_filter varchar(max) NULL,
    mpak_vk_aenderung tinyint NOT NULL,
    mpak_ohne_bestand_laden bit NOT NULL,
    mpak_anlagedatum datetime NULL,
    mpak_uebernahmedatum datetime NULL,
    mpak_alle_umsaetze_anzeigen bit NOT NULL,
    mpak_alle_marktplaetze_anzeigen bit NOT NULL,
    mpak_aq_von decimal(18, 2) NULL,
    mpak_aq_bis decimal(18, 2) NULL,
    mpak_profitability_von decimal(18, 2) NULL,
    mpak_profitability_bis decimal(18, 2) NULL,
    mpak_retourenquote_von decimal(18, 2) NULL,
    mpak_retourenquote_bis decimal(18, 2) NULL,
    mpak_nos tinyint NULL,
    mpak_aktive_artikel_in_mapl bit NOT NULL,
    mpak_vk_akt_von decimal(18, 2) NULL,
    mpak_vk_akt_bis decimal(18, 2) NULL,
    mpak_maxbestand int NOT NULL,
    mpak_editor smallint NOT NULL,
    mpak_editdat datetime NOT NULL,
    mpak_deldat datetime NULL,
    mpak_deleditor smallint NULL,
    mpak_sortierung varchar(200) NULL,
    mpak_ek_netto_aenderung_groesser decimal(18, 2) NULL,
    mpak_vk_soll_aenderung_groesser decimal(18, 2) NULL,
    mpak_ek_netto_aenderung_seit datetime NULL,
    mpak_vk_soll_aenderung_seit datetime NULL,
    mpak_zeitraum_von datetime NULL,
    mpak_zeitraum_bis datetime NULL,
    mpak_uebernahme_von datetime NULL,
    mpak_uebernahme_bis datetime NULL
)

CREATE TABLE dbo.mpap (
    mpap_mandant tinyint NOT NULL,
    mpap_key_mpak int NOT NULL,
    mpap_key_mpap int NOT NULL,
    mpap_key_agru int NOT NULL,
    mpap_key_aaus tinyint NOT NULL,
    mpap_pos_ref tinyint NOT NULL,
    mpap_key_mapl int NOT NULL,
    mpap_bestand decimal(18, 2) NULL,
    mpap_dispo decimal(18, 2) NULL,
    mpap_umsatz decimal(18, 2) NULL,
    mpap_umsatz_positiv decimal(18, 2) NULL,
    mpap_umsatz_onlinefilialen decimal(18, 2) NULL,
    mpap_preissprung bit NULL,
    mpap_filialpreis bit NULL,
    mpap_ek_brutto decimal(18, 2) NULL,
    mpap_ek_netto decimal(18, 2) NULL,
    mpap_rabatt decimal(18, 2) NULL,
    mpap_kalkulation decimal(18, 2) NULL,
    mpap_vk_soll decimal(18, 2) NULL,
    mpap_vk_redu decimal(18, 2) NULL,
    mpap_vk_mond decimal(18, 2) NULL,
    mpap_vk_next decimal(18, 2) NULL,
    mpap_vk_next_datum datetime NULL,
    mpap_vk_neu decimal(18, 2) NULL,
    mpap_neu_kalkulation decimal(18, 2) NULL,
    mpap_vk_mp decimal(18, 2) NULL,
    mpap_vk_soll_diff_prozent decimal(18, 2) NULL,
    mpap_vk_soll_diff decimal(18, 2) NULL,
    mpap_ab_datum datetime NULL,
    mpap_vkkond_preis decimal(18, 2) NULL,
    mpap_bester_preis decimal(18, 2) NULL,
    mpap_durchschnittspreis decimal(18, 2) NULL,
    mpap_anzahl int NULL,
    mpap_orq_prozent decimal(18, 2) NULL,
    mpap_aq_prozent decimal(18, 2) NULL,
    mpap_prof_prozent decimal(18, 2) NULL,
    mpap_weggefallen_am datetime NULL,
    mpap_editor smallint NOT NULL,
    mpap_editdat datetime NOT NULL
)

CREATE TABLE dbo.mppr (
    mppr_mandant tinyint NOT NULL,
    mppr_key_mppr int IDENTITY(1,1) NOT NULL,
    mppr_key_agru int NOT NULL,
    mppr_key_aaus tinyint NOT NULL,
    mppr_key_mapl int NOT NULL,
    mppr_ab datetime NOT NULL,
    mppr_bis datetime NULL,
    mppr_key_mpak int NOT NULL,
    mppr_vk_preis decimal(18, 2) NOT NULL,
    mppr_editor smallint NOT NULL,
    mppr_editdat datetime NOT NULL,
    mppr_anlageeditor smallint NULL,
    mppr_anlagedatum datetime NULL,
    mppr_deldat datetime NULL,
    mppr_deleditor smallint NULL
)

CREATE TABLE dbo.mapl (
    mapl_mandant tinyint NOT NULL,
    mapl_key_mapl int NOT NULL,
    mapl_bezeichnung varchar(50) NULL
)

CREATE TABLE dbo.pmak (
    pmak_mandant tinyint NOT NULL,
    pmak_key_pmak int NOT NULL,
    pmak_status tinyint NOT NULL,
    pmak_nummer int NOT NULL,
    pmak_bez varchar(50) NULL,
    pmak_von datetime NOT NULL,
    pmak_bis datetime NULL,
    pmak_filialen varchar(max) NULL,
    pmak_aktionscode int NULL,
    pmak_memo varchar(max) NULL,
    pmak_filter varchar(max) NULL,
    pmak_vk_aenderung tinyint NOT NULL,
    pmak_deaktivierte_laden bit NOT NULL,
    pmak_ohne_bestand_laden bit NOT NULL,
    pmak_anlagedatum datetime NULL,
    pmak_editor smallint NOT NULL,
    pmak_editdat datetime NOT NULL,
    pmak_deldat datetime NULL,
    pmak_deleditor smallint NULL,
    pmak_filipreise_anlegen bit NOT NULL,
    pmak_alle_umsaetze_anzeigen bit NOT NULL,
    pmak_artikelanzeige_gruppierung tinyint NOT NULL,
    pmak_taeglich bit NOT NULL,
    pmak_aq_zeitraum_von datetime NULL,
    pmak_aq_zeitraum_bis datetime NULL,
    pmak_aq_von decimal(18, 2) NULL,
    pmak_aq_bis decimal(18, 2) NULL,
    pmak_profitability_von decimal(18, 2) NULL,
    pmak_profitability_bis decimal(18, 2) NULL,
    pmak_abgeschlossen_am datetime NULL
)

CREATE TABLE dbo.acod (
    acod_mandant tinyint NOT NULL,
    acod_aktionscode int NOT NULL,
    acod_bez varchar(50) NULL
)

CREATE TABLE dbo.pmap (
    pmap_mandant tinyint NOT NULL,
    pmap_key_pmak int NOT NULL,
    pmap_key_pmap int NOT NULL,
    pmap_key_agru int NOT NULL,
    pmap_key_aaus tinyint NOT NULL,
    pmap_pos_ref tinyint NOT NULL,
    pmap_editor smallint NOT NULL,
    pmap_editdat datetime NOT NULL,
    pmap_vk_neu decimal(18, 2) NOT NULL,
    pmap_kalkulation_neu decimal(18, 2) NOT NULL,
    pmap_deldat datetime NULL,
    pmap_deleditor smallint NULL,
    pmap_key_fili int NULL,
    pmap_reduziert bit NOT NULL,
    pmap_vk_soll_start decimal(18, 2) NOT NULL
)

CREATE TABLE dbo.pmvk (
    pmvk_mandant tinyint NOT NULL,
    pmvk_key_pmak int NOT NULL,
    pmvk_key_pmap int NOT NULL,
    pmvk_key_pmvk int NOT NULL,
    pmvk_key_agru int NOT NULL,
    pmvk_key_aaus tinyint NOT NULL,
    pmvk_pos_ref tinyint NOT NULL,
    pmvk_key_fili int NOT NULL,
    pmvk_ab datetime NULL,
    pmvk_bis datetime NULL,
    pmvk_vk_akt decimal(18, 2) NOT NULL,
    pmvk_kalkulation decimal(18, 2) NOT NULL,
    pmvk_anlageeditor smallint NOT NULL,
    pmvk_anlagedatum datetime NOT NULL,
    pmvk_editor smallint NOT NULL,
    pmvk_editdat datetime NOT NULL,
    pmvk_taeglich bit NOT NULL
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(20) NULL,
    agru_matchcode int NULL,
    agru_libez varchar(50) NULL,
    agru_memo varchar(max) NULL,
    agru_gg smallint NULL,
    agru_key_lief int NULL,
    agru_key_saison smallint NULL,
    agru_warengrp varchar(10) NULL,
    agru_trademark varchar(10) NULL,
    agru_erlebnis varchar(10) NULL,
    agru_deldat datetime NULL,
    agru_deleditor smallint NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_bild_name varchar(100) NULL,
    aaus_farbe varchar(10) NULL,
    aaus_weite varchar(10) NULL,
    aaus_matr varchar(10) NULL
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg smallint NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10) NULL,
    grps_druck varchar(10) NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_lief decimal(18, 0) NULL,
    lief_kurz varchar(30) NULL
)

CREATE TABLE dbo.fili (
    fili_mandant tinyint NOT NULL,
    fili_key_fili int NOT NULL,
    fili_fili decimal(18, 0) NULL,
    fili_kurz varchar(30) NULL
)

CREATE TABLE dbo.attr (
    attr_mandant tinyint NOT NULL,
    attr_key_agru int NOT NULL,
    attr_key_aaus tinyint NOT NULL,
    attr_vedes_lieferantenanr varchar(30) NULL,
    attr_festpreis bit NULL,
    attr_vertriebsstatus varchar(10) NULL,
    attr_werbeartikel bit NULL,
    attr_werbemittel varchar(30) NULL,
    attr_key_stkz int NULL,
    attr_key_kond int NULL
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison smallint NOT NULL,
    sais_saison tinyint NULL,
    sais_bez varchar(30) NULL
)

CREATE TABLE dbo.rvwp (
    rvwp_mandant tinyint NOT NULL,
    rvwp_key_agru int NOT NULL,
    rvwp_key_aaus tinyint NOT NULL,
    rvwp_versandkosten decimal(18, 2) NULL
)

CREATE TABLE dbo.stkz (
    stkz_mandant tinyint NOT NULL,
    stkz_key_stkz int NOT NULL,
    stkz_bez varchar(30) NULL
)

CREATE TABLE dbo.kond (
    kond_mandant tinyint NOT NULL,
    kond_key_kond int NOT NULL,
    kond_bez varchar(30) NULL
)

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(10) NOT NULL,
    weit_bez varchar(30) NULL
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe varchar(10) NOT NULL,
    farb_bez varchar(30) NULL
)

CREATE TABLE dbo.wgru (
    wgru_mandant tinyint NOT NULL,
    wgru_warengrp varchar(10) NOT NULL,
    wgru_bez varchar(30) NULL
)

CREATE TABLE dbo.trmk (
    trmk_mandant tinyint NOT NULL,
    trmk_trademark varchar(10) NOT NULL,
    trmk_bez varchar(30) NULL
)

CREATE TABLE dbo.matr (
    matr_mandant tinyint NOT NULL,
    matr_matr varchar(10) NOT NULL,
    matr_bez varchar(30) NULL
)

CREATE TABLE dbo.erle (
    erle_mandant tinyint NOT NULL,
    erle_erlebnis varchar(10) NOT NULL,
    erle_bez varchar(30) NULL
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
    arvk_pos_ref tinyint NOT NULL,
    arvk_key_fili int NOT NULL,
    arvk_ab datetime NOT NULL,
    arvk_vk_akt decimal(18, 2) NULL
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus tinyint NOT NULL,
    abes_key_fili int NOT NULL,
    abes_pos_ref tinyint NOT NULL,
    abes_m_bestand decimal(18, 2) NULL
)
