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
    agru_deleditor smallint NULL,
    agru_key_herst int NULL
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
    aaus_bild_name varchar(255) NULL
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
    abes_key_fili int NULL,
    abes_m_bestand decimal(18, 2) NULL
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_kurz varchar(30) NULL,
    lief_lief decimal(18, 0) NULL,
    lief_rechkontrol_aktiv bit NULL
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

CREATE TABLE dbo.erle (
    erle_mandant tinyint NOT NULL,
    erle_erlebnis varchar(10) NOT NULL,
    erle_bez varchar(30) NULL
)

CREATE TABLE dbo.ivok (
    ivok_mandant tinyint NOT NULL,
    ivok_key_ivod int NOT NULL,
    ivok_key_ivok smallint NOT NULL,
    ivok_key_lief int NOT NULL,
    ivok_gln_lieferant varchar(13) NULL,
    ivok_erledigt bit NOT NULL,
    ivok_status tinyint NOT NULL,
    ivok_rechnungsnr_lief varchar(30) NULL,
    ivok_rechnungsdatum datetime NULL,
    ivok_positionen int NULL,
    ivok_menge int NULL,
    ivok_ek_brutto decimal(18, 2) NULL,
    ivok_ek_netto decimal(18, 2) NULL,
    ivok_zuschlag decimal(18, 2) NULL,
    ivok_abschlag decimal(18, 2) NULL,
    ivok_betrag_mwst_halb decimal(18, 2) NULL,
    ivok_betrag_mwst_voll decimal(18, 2) NULL,
    ivok_betrag_brutto decimal(18, 2) NULL,
    ivok_umsatz_netto_mwst_voll decimal(18, 2) NULL,
    ivok_umsatz_netto_mwst_halb decimal(18, 2) NULL,
    ivok_umsatz_netto_mwst_ohne decimal(18, 2) NULL,
    ivok_editdat datetime NULL
)

CREATE TABLE dbo.ivop (
    ivop_mandant tinyint NOT NULL,
    ivop_key_ivod int NOT NULL,
    ivop_key_ivok smallint NOT NULL,
    ivop_key_ivop smallint NOT NULL,
    ivop_key_agru int NULL,
    ivop_key_aaus tinyint NULL,
    ivop_pos_ref tinyint NULL,
    ivop_ean varchar(13) NULL,
    ivop_bezeichnung varchar(60) NULL,
    ivop_artikelnr varchar(30) NULL,
    ivop_lieferschein_nr varchar(30) NULL,
    ivop_lieferscheindatum datetime NULL,
    ivop_menge int NULL,
    ivop_brutto decimal(18, 2) NULL,
    ivop_netto decimal(18, 2) NULL,
    ivop_kosten decimal(18, 2) NULL,
    ivop_status tinyint NOT NULL
)

CREATE TABLE dbo.wezi (
    wezi_mandant tinyint NOT NULL,
    wezi_key_wezi int NOT NULL,
    wezi_key_ivod int NOT NULL,
    wezi_key_ivok smallint NOT NULL,
    wezi_key_ivop smallint NOT NULL,
    wezi_key_wkop int NOT NULL,
    wezi_key_wpar smallint NOT NULL,
    wezi_key_wpag int NOT NULL,
    wezi_menge int NOT NULL,
    wezi_ek_brutto decimal(18, 2) NULL,
    wezi_ek_netto decimal(18, 2) NULL,
    wezi_anreizpraemie_betrag decimal(18, 2) NULL,
    wezi_kosten decimal(18, 2) NULL
)

CREATE TABLE dbo.wkop (
    wkop_mandant tinyint NOT NULL,
    wkop_key_wkop int NOT NULL,
    wkop_key_lief int NULL,
    wkop_lieferschein_lief varchar(30) NULL,
    wkop_Eingangsdatum datetime NULL,
    wkop_beig varchar(30) NULL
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
    wpag_menge decimal(18, 2) NULL,
    wpag_ek_brutto_anlage decimal(18, 2) NULL,
    wpag_ek_netto_anlage decimal(18, 2) NULL,
    wpag_kosten decimal(18, 2) NULL,
    wpag_key_akez int NULL,
    wpag_bestnr int NULL,
    wpag_lfd_nr smallint NULL
)

CREATE TABLE dbo.bkop (
    bkop_mandant tinyint NOT NULL,
    bkop_bestnr int NOT NULL,
    bkop_auftragsnr varchar(30) NULL,
    bkop_Auftrag_Lief varchar(30) NULL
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
    bpag_liefzeit datetime NULL
)
