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
    rvwp_weite varchar(3),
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

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(20),
    agru_libez varchar(60),
    agru_gg int,
    agru_key_lief int,
    agru_key_herst int,
    agru_key_mwkz int,
    agru_key_saison int
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_key_aaus tinyint NOT NULL,
    aaus_bild_name varchar(100),
    aaus_lianr varchar(30),
    aaus_lief_ausf varchar(30),
    aaus_anrverein varchar(30),
    aaus_vere_ausf varchar(30),
    aaus_herst_anr varchar(30),
    aaus_herst_ausf varchar(30),
    aaus_war_eing_dat datetime,
    aaus_weite varchar(3),
    aaus_farbe int,
    aaus_OrderNr varchar(30)
)

CREATE TABLE dbo.abes (
    abes_mandant tinyint NOT NULL,
    abes_key_agru int NOT NULL,
    abes_key_aaus tinyint NOT NULL,
    abes_pos_ref tinyint NOT NULL,
    abes_key_fili int NOT NULL,
    abes_m_bestand int,
    abes_m_transfer int
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg int NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10),
    grps_druck varchar(10)
)

CREATE TABLE dbo.weit (
    weit_mandant tinyint NOT NULL,
    weit_weite varchar(3) NOT NULL,
    weit_bez varchar(30)
)

CREATE TABLE dbo.sais (
    sais_mandant tinyint NOT NULL,
    sais_key_saison int NOT NULL,
    sais_bez varchar(30)
)

CREATE TABLE dbo.farb (
    farb_mandant tinyint NOT NULL,
    farb_farbe int NOT NULL,
    farb_bez varchar(30)
)

CREATE TABLE dbo.arek (
    arek_mandant tinyint NOT NULL,
    arek_key_agru int NOT NULL,
    arek_key_aaus tinyint NOT NULL,
    arek_pos_ref tinyint NOT NULL,
    arek_ab datetime NOT NULL,
    arek_brutto decimal(18, 2),
    arek_netto decimal(18, 2),
    arek_kosten decimal(18, 2)
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint NOT NULL,
    mwst_key_mwkz int NOT NULL,
    mwst_land varchar(3) NOT NULL,
    mwst_ab datetime NOT NULL,
    mwst_proz decimal(18, 2)
)

CREATE TABLE dbo.lief (
    lief_mandant tinyint NOT NULL,
    lief_key_lief int NOT NULL,
    lief_lief decimal(18, 2),
    lief_kurz varchar(12),
    lief_verein varchar(12),
    lief_retouren_konditionen varchar(200),
    lief_retouren_mwst smallint,
    lief_vertrauenslimit decimal(18, 2),
    lief_mit_vertrauenslimit bit,
    lief_ansart_retoure smallint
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

CREATE TABLE dbo.mans (
    mans_mandant tinyint NOT NULL,
    mans_key_mans int,
    mans_land varchar(3),
    mans_brief_firmenlogo varchar(200)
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
