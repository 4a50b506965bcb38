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

CREATE TABLE dbo.awal (
    awal_posnr int NOT NULL,
    awal_bonpos int NOT NULL,
    awal_bonnr int NOT NULL,
    awal_key_kast int NOT NULL,
    awal_kasse tinyint NOT NULL,
    awal_mandant tinyint NOT NULL,
    awal_key_fili int NOT NULL,
    awal_posart int NULL,
    awal_key_pers int NULL,
    awal_key_kund int NULL,
    awal_key_agru int NULL,
    awal_key_aaus tinyint NULL,
    awal_pos_ref tinyint NULL,
    awal_Groesse varchar(10) NULL,
    awal_anr varchar(30) NULL,
    awal_Menge int NULL,
    awal_VK_Soll decimal(18, 2) NULL,
    awal_VK_Akt decimal(18, 2) NULL,
    awal_Rabatt varchar(10) NULL,
    awal_Rabatt_bet decimal(18, 2) NULL,
    awal_Redgru varchar(10) NULL,
    awal_Ausgabe_datum datetime NULL,
    awal_Rueckgabe_datum datetime NULL,
    awal_Offen bit NULL,
    awal_Mahnungsnr varchar(10) NULL,
    awal_Editor smallint NULL,
    awal_Editdat datetime NULL,
    awal_menge_offen int NULL,
    awal_BestNr int NULL,
    awal_Best_lfd_nr smallint NULL,
    awal_bebw_nummer int NULL,
    awal_key_blgk int NULL,
    awal_belegnummer varchar(20) NULL,
    awal_key_kdap int NULL
)

CREATE TABLE dbo.agru (
    agru_mandant tinyint NOT NULL,
    agru_key_agru int NOT NULL,
    agru_anr varchar(30) NULL,
    agru_libez varchar(60) NULL,
    agru_key_lief int NULL,
    agru_gg smallint NULL
)

CREATE TABLE dbo.aaus (
    aaus_mandant tinyint NOT NULL,
    aaus_key_agru int NOT NULL,
    aaus_lianr varchar(30) NULL,
    aaus_bild_name varchar(100) NULL
)

CREATE TABLE dbo.furn (
    furn_mandant tinyint NOT NULL,
    furn_furnitur int NOT NULL,
    furn_bez varchar(60) NULL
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
    fili_kurz varchar(30) NULL,
    fili_land varchar(3) NULL
)

CREATE TABLE dbo.kund (
    kund_mandant tinyint NOT NULL,
    kund_key_kund int NOT NULL,
    kund_kund decimal(18, 0) NULL,
    kund_kurz varchar(12) NULL
)

CREATE TABLE dbo.kudu (
    kudu_mandant tinyint NOT NULL,
    kudu_alter_key_kund int NOT NULL,
    kudu_neuer_key_kund int NOT NULL
)

CREATE TABLE dbo.pers (
    pers_mandant tinyint NOT NULL,
    pers_key_pers int NOT NULL,
    pers_pers decimal(18, 0) NULL,
    pers_kurz varchar(30) NULL
)

CREATE TABLE dbo.grps (
    grps_mandant tinyint NOT NULL,
    grps_gg smallint NOT NULL,
    grps_pos_ref tinyint NOT NULL,
    grps_groesse varchar(10) NULL,
    grps_druck varchar(10) NULL
)

CREATE TABLE dbo.adre (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart tinyint NOT NULL,
    adre_anre decimal(18, 0) NULL,
    adre_ort char(30) NULL,
    adre_telefon char(16) NULL,
    adre_email char(80) NULL,
    adre_firma varchar(60) NULL,
    adre_firma2 varchar(60) NULL,
    adre_titel varchar(20) NULL,
    adre_name1 varchar(60) NULL,
    adre_name2 varchar(60) NULL,
    adre_pofa char(20) NULL,
    adre_plzpofa char(8) NULL,
    adre_pofa_ort varchar(30) NULL,
    adre_strasse char(30) NULL,
    adre_hausnummer varchar(15) NULL,
    adre_plz char(8) NULL,
    adre_land varchar(3) NULL,
    adre_infix varchar(15) NULL,
    adre_Initials varchar(15) NULL
)

CREATE TABLE dbo.adrek (
    adre_mandant tinyint NOT NULL,
    adre_key_adre int NOT NULL,
    adre_typ tinyint NOT NULL,
    adre_ansart tinyint NOT NULL,
    adre_anre decimal(18, 0) NULL,
    adre_ort varbinary(max) NULL,
    adre_telefon varbinary(max) NULL,
    adre_email varbinary(max) NULL,
    adre_firma varbinary(max) NULL,
    adre_firma2 varbinary(max) NULL,
    adre_titel varbinary(max) NULL,
    adre_name1 varbinary(max) NULL,
    adre_name2 varbinary(max) NULL,
    adre_pofa varbinary(max) NULL,
    adre_plzpofa varbinary(max) NULL,
    adre_pofa_ort varbinary(max) NULL,
    adre_strasse varbinary(max) NULL,
    adre_Hausnummer varbinary(max) NULL,
    adre_plz varbinary(max) NULL,
    adre_land varchar(3) NULL,
    adre_infix varbinary(max) NULL,
    adre_Initials varbinary(max) NULL
)

CREATE TABLE dbo.land (
    land_mandant tinyint NOT NULL,
    land_land varchar(3) NOT NULL,
    land_bez varchar(30) NULL
)

CREATE TABLE dbo.kdap (
    kdap_mandant tinyint NOT NULL,
    kdap_key_kund int NOT NULL,
    kdap_key_kdap int NOT NULL,
    kdap_name nvarchar(120) NULL,
    kdap_position nvarchar(50) NULL
)

CREATE TABLE dbo.anre (
    anre_mandant tinyint NOT NULL,
    anre_anre decimal(18, 0) NOT NULL,
    anre_kurz varchar(30) NULL
)

CREATE TABLE dbo.anrek (
    anre_mandant tinyint NOT NULL,
    anre_anre decimal(18, 0) NOT NULL,
    anre_kurz varbinary(max) NULL
)

CREATE TABLE dbo.kare (
    kare_bonpos int NOT NULL,
    kare_bonnr int NOT NULL,
    kare_key_kast int NOT NULL,
    kare_kasse tinyint NOT NULL,
    kare_mandant tinyint NOT NULL,
    kare_key_fili int NOT NULL,
    kare_redgru varchar(10) NULL,
    kare_redgru_betrag decimal(18, 2) NULL,
    kare_aktion varchar(10) NULL,
    kare_aktion_betrag decimal(18, 2) NULL,
    kare_editor smallint NULL,
    kare_editdat datetime NULL
)

CREATE TABLE dbo.kabt (
    kabt_mandant tinyint NOT NULL,
    kabt_key_fili int NOT NULL,
    kabt_kasse tinyint NOT NULL,
    kabt_key_kast int NOT NULL,
    kabt_lfdnr int NOT NULL,
    kabt_bonnr varchar(30) NULL,
    kabt_key_kund int NULL,
    kabt_artikel varchar(max) NULL,
    kabt_personal varchar(max) NULL,
    kabt_gutscheine varchar(max) NULL,
    kabt_bontext varchar(max) NULL,
    kabt_status tinyint NULL,
    kabt_editor smallint NULL,
    kabt_editdat datetime NULL
)

CREATE TABLE dbo.kabk (
    kabk_mandant tinyint NOT NULL,
    kabk_key_fili int NOT NULL,
    kabk_kasse tinyint NOT NULL,
    kabk_key_kast int NOT NULL,
    kabk_bonnr int NOT NULL,
    kabk_datum datetime NULL,
    kabk_key_kund int NULL
)

CREATE TABLE dbo.kabp (
    kabp_mandant tinyint NOT NULL,
    kabp_key_fili int NOT NULL,
    kabp_kasse tinyint NOT NULL,
    kabp_key_kast int NOT NULL,
    kabp_bonnr int NOT NULL,
    kabp_key_agru int NULL,
    kabp_key_aaus tinyint NULL,
    kabp_pos_ref tinyint NULL
)

CREATE TABLE dbo.kabz (
    kabz_mandant tinyint NOT NULL,
    kabz_key_fili int NOT NULL,
    kabz_kasse tinyint NOT NULL,
    kabz_key_kast int NOT NULL,
    kabz_bonnr int NOT NULL,
    kabz_key_guts int NULL
)

CREATE TABLE dbo.guts (
    guts_mandant tinyint NOT NULL,
    guts_key_guts int NOT NULL,
    guts_nummer varchar(30) NULL
)

CREATE TABLE dbo.kass (
    kass_mandant tinyint NOT NULL,
    kass_key_fili int NOT NULL,
    kass_kasse tinyint NOT NULL,
    kass_bez varchar(30) NULL
)

CREATE TABLE dbo.mwst (
    mwst_mandant tinyint NOT NULL,
    mwst_key_mwkz int NOT NULL,
    mwst_proz decimal(18, 2) NULL
)

CREATE TABLE dbo.mwkz (
    mwkz_mandant tinyint NOT NULL,
    mwkz_key_mwkz int NOT NULL,
    mwkz_bez varchar(30) NULL
)
