/*
 * Mirrors one result row of the AuswahlMapper query, each property named after the column it is
 * read from: the awal_* position, article, variant and size data, supplier, branch, staff member,
 * customer, adre_* address, kdap_* contact and country description. It has no behaviour.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// One row of the AuswahlMapper query, as read from the columns of the same names.
    /// </summary>
    public class AuswahlAbbildung
    {
        /// <summary>
        /// These four keys have the same types as the mandant, agru, aaus and pos_ref keys of Afsg.
        /// </summary>
        public byte awal_mandant { get; set; }
        public int awal_key_agru { get; set; }
        public byte awal_key_aaus { get; set; }
        public byte awal_pos_ref { get; set; }
        public string agru_anr { get; set; }
        public string awal_anr { get; set; }
        public string furn_bez { get; set; }
        public string grps_groesse { get; set; }
        public string grps_druck { get; set; }
        public string lief_kurz { get; set; }
        public int lief_key_lief { get; set; }
        public string aaus_lianr { get; set; }
        public int fili_key_fili { get; set; }
        public decimal fili_fili { get; set; }
        public string fili_kurz { get; set; }
        public string fili_land { get; set; }
        public string pers_kurz { get; set; }
        public decimal pers_pers { get; set; }
        public decimal kund_kund { get; set; }
        public int kund_key_kund { get; set; }
        public string anre_kurz { get; set; }
        public string kund_kurz { get; set; }
        public byte awal_kasse { get; set; }
        public int awal_key_kast { get; set; }
        public int awal_bonnr { get; set; }
        public int awal_bonpos { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so if unassigned they keep DateTime.MinValue.
        /// </summary>
        public DateTime awal_ausgabe_datum { get; set; }
        public DateTime awal_rueckgabe_datum { get; set; }
        public decimal awal_vk_akt { get; set; }
        public decimal awal_vk_soll { get; set; }
        public int awal_menge { get; set; }
        /// <summary>
        /// awal_Offen and awal_menge_offen are stored separately; nothing here keeps the flag and
        /// the quantity consistent.
        /// </summary>
        public bool awal_Offen { get; set; }
        public int awal_menge_offen { get; set; }
        public int awal_key_pers { get; set; }
        /// <summary>
        /// lief_lief is the decimal supplier number and lief_key_lief the int key; fili_fili,
        /// pers_pers and kund_kund follow the same number-versus-key split.
        /// </summary>
        public decimal lief_lief { get; set; }
        public string aaus_bild_name { get; set; }
        public string awal_belegnummer { get; set; }
        public string agru_libez { get; set; }
        /// <summary>
        /// awal_key_kdap is the only nullable value-type property here.
        /// </summary>
        public int? awal_key_kdap { get; set; }
        /// <summary>
        /// adre_anre is a non-nullable decimal, so unlike Auswahl.KeyAnrede it cannot hold a
        /// missing value.
        /// </summary>
        public decimal adre_anre { get; set; }
        public string adre_ort { get; set; }
        public string adre_telefon { get; set; }
        public string adre_email { get; set; }
        public string adre_firma { get; set; }
        public string adre_firma2 { get; set; }
        public string adre_titel { get; set; }
        public string adre_name1 { get; set; }
        public string adre_name2 { get; set; }
        public string adre_pofa { get; set; }
        public string adre_plzpofa { get; set; }
        public string adre_pofa_ort { get; set; }
        public string adre_strasse { get; set; }
        public string adre_hausnummer { get; set; }
        public string adre_plz { get; set; }
        public string adre_land { get; set; }
        public string adre_infix { get; set; }
        public string adre_Initials { get; set; }
        public string land_bez { get; set; }
        public string kdap_position { get; set; }
        public string kdap_name { get; set; }
    }
}
