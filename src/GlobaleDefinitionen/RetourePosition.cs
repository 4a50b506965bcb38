/*
 * Holds one return position: first the rvwp_ fields of the row itself, then fields of other tables
 * such as branch and staff short names, article numbers and size, customer and address data,
 * voucher details and stock. Retourenwert is the one derived field, set only by
 * BerechneRetourenwert from the quantity and the net purchase and cost fields.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A return position with its article, branch, supplier, customer and address data (RetourePositionMapper).
    /// </summary>
    public class RetourePosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte rvwp_mandant { get; set; }
        public int rvwp_key_rvwp { get; set; }
        public short rvwp_retourenart { get; set; }
        public int rvwp_key_lief { get; set; }
        public int rvwp_key_agru { get; set; }
        public byte rvwp_key_aaus { get; set; }
        /// <summary>
        /// This is an int here but an int? in RetourenUebersicht, so code that copies between the
        /// two has to decide what a missing customer becomes.
        /// </summary>
        public int rvwp_key_kund { get; set; }
        public int rvwp_key_kdap { get; set; }
        public int rvwp_key_fili { get; set; }
        /// <summary>
        /// Nullable, unlike rvwp_key_fili. fili_fili_bestand and fili_kurz_bestand hold the number
        /// and short name belonging to this second branch key, and fili_fili and fili_kurz hold
        /// those of rvwp_key_fili.
        /// </summary>
        public int? rvwp_key_fili_bestand { get; set; }
        public int rvwp_key_pers { get; set; }
        public byte rvwp_pos_ref { get; set; }
        public int rvwp_menge { get; set; }
        public string rvwp_bonnr { get; set; }
        public string rvwp_bezeichnung { get; set; }
        public DateTime rvwp_kaufdatum { get; set; }
        public DateTime? rvwp_we_datum { get; set; }
        public string rvwp_lieferscheinnummer { get; set; }
        public string rvwp_rechnungsnummer { get; set; }
        public bool rvwp_gesamtbestand_uebernehmen { get; set; }
        public string rvwp_weite { get; set; }
        /// <summary>
        /// Grund, Wunsch and Wo each come as a nullable key (rvwp_key_grund, rvwp_key_wunsch,
        /// rvwp_key_wo) and three strings named schluessel, kuerzel and bezeichnung.
        /// </summary>
        public string rvwp_schluessel_Grund { get; set; }
        public string rvwp_kuerzel_Grund { get; set; }
        public string rvwp_bezeichnung_Grund { get; set; }
        public string rvwp_schluessel_Wunsch { get; set; }
        public string rvwp_kuerzel_Wunsch { get; set; }
        public string rvwp_bezeichnung_Wunsch { get; set; }
        public string rvwp_schluessel_Wo { get; set; }
        public string rvwp_kuerzel_Wo { get; set; }
        public string rvwp_bezeichnung_Wo { get; set; }
        public DateTime? rvwp_erledigungsdatum { get; set; }
        public bool rvwp_kunde_hat_ersatz { get; set; }
        public bool rvwp_bestand_reduzieren { get; set; }
        /// <summary>
        /// Of the purchase price fields, only rvwp_ek_netto enters Retourenwert, so a change of
        /// rvwp_ek_brutto or rvwp_rabatt_proz alone leaves it unchanged.
        /// </summary>
        public decimal rvwp_ek_brutto { get; set; }
        public decimal rvwp_rabatt_proz { get; set; }
        public decimal rvwp_ek_netto { get; set; }
        public decimal rvwp_reparatur { get; set; }
        public decimal rvwp_sonstiges1 { get; set; }
        public decimal rvwp_sonstiges2 { get; set; }
        public decimal rvwp_vk_ist_brutto { get; set; }
        /// <summary>
        /// There are three separate status bytes; RetourenUebersicht carries the first two beside
        /// its StatusTextKunde and StatusTextLieferant strings.
        /// </summary>
        public byte rvwp_status_kunde { get; set; }
        public byte rvwp_status_lieferant { get; set; }
        public string rvwp_retourennummer { get; set; }
        public string rvwp_retourennummer_kasse { get; set; }
        public string rvwp_ruecksendenummer { get; set; }
        public DateTime rvwp_anlagedatum { get; set; }
        public string rvwp_bemerkung { get; set; }
        public string rvwp_ersatztext { get; set; }
        public string rvwp_reva { get; set; }
        public decimal rvwp_versandkosten { get; set; }
        /// <summary>
        /// None of the three percentage fields is read by BerechneRetourenwert.
        /// </summary>
        public decimal rvwp_versandkosten_mwst_proz { get; set; }
        public decimal rvwp_kosten_mwst_proz { get; set; }
        public short? rvwp_kund_benachrichtigung { get; set; }
        public DateTime? rvwp_kund_benachrichtigt_am { get; set; }
        public bool rvwp_vertrauenslimit { get; set; }
        public short rvwp_adre_ansart { get; set; }
        public byte rvwp_status { get; set; }
        public short rvwp_editor { get; set; }
        public DateTime rvwp_editdat { get; set; }
        public int? rvwp_key_grund { get; set; }
        public int? rvwp_key_wunsch { get; set; }
        public int? rvwp_key_wo { get; set; }
        public bool rvwp_bestand_gebucht { get; set; }
        public byte? rvwp_antwortart { get; set; }
        public DateTime? rvwp_antwort_datum { get; set; }
        public decimal? rvwp_gutscheinwert { get; set; }
        public string rvwp_kopfzeile { get; set; }
        public DateTime? rvwp_kunde_veroeffentlicht_am { get; set; }
        /// <summary>
        /// The voucher fields Gutscheinnummer, GutscheinNotiz, Gutscheindatum, GutsBetragEingeloest
        /// and GutsEingeloestAm sit further down. Their two dates are non-nullable, so an unset one
        /// holds DateTime.MinValue.
        /// </summary>
        public int rvwp_key_guts { get; set; }
        public string rvwp_bemerkungkundenanschreiben { get; set; }
        public bool rvwp_kunde_informiert { get; set; }
        /// <summary>
        /// rvwp_retoure and rvwp_reklamation are independent flags; nothing here keeps both from
        /// being true or both false.
        /// </summary>
        public bool rvwp_retoure { get; set; }
        public bool rvwp_reklamation { get; set; }
        public decimal fili_fili { get; set; }
        public string fili_kurz { get; set; }
        public decimal fili_fili_bestand { get; set; }
        public string fili_kurz_bestand { get; set; }
        public string pers_kurz { get; set; }
        public decimal pers_pers { get; set; }
        public string anr { get; set; }
        public string groesse { get; set; }
        public string libez { get; set; }
        /// <summary>
        /// Two supplier number and short name pairs are kept apart: artikel_lief_ for the article,
        /// and adresse_lief_ next to the address fields.
        /// </summary>
        public decimal artikel_lief_lief { get; set; }
        public string artikel_lief_kurz { get; set; }
        public string lianr { get; set; }
        public string herstellerartnr { get; set; }
        public decimal kund_kund { get; set; }
        public string adresse_lief_kurz { get; set; }
        public decimal adresse_lief_lief { get; set; }
        public string adre_infix { get; set; }
        public string adre_titel { get; set; }
        public string adre_name1 { get; set; }
        public string adre_name2 { get; set; }
        public string adre_land { get; set; }
        public string adre_plz { get; set; }
        public string adre_ort { get; set; }
        public string adre_strasse { get; set; }
        public string adre_Hausnummer { get; set; }
        public string adre_telefon { get; set; }
        public string adre_email { get; set; }
        public string adre_telefax { get; set; }
        public string adre_mobiltel { get; set; }
        public string adre_firma { get; set; }
        public string adre_firma2 { get; set; }
        public string adre_pofa { get; set; }
        public string adre_plzpofa { get; set; }
        public string adre_pofa_ort { get; set; }
        public string kdap_name { get; set; }
        public string kdap_position { get; set; }
        public string weit_bez { get; set; }
        public string aaus_bild_name { get; set; }
        public string lief_retouren_konditionen { get; set; }
        public decimal bestand { get; set; }
        public string Editor { get; set; }
        public decimal GutsBetragEingeloest { get; set; }
        public string Gutscheinnummer { get; set; }
        public string grps_druck { get; set; }
        public string GutscheinNotiz { get; set; }
        public DateTime Gutscheindatum { get; set; }
        public DateTime GutsEingeloestAm { get; set; }
        /// <summary>
        /// Stays 0 until BerechneRetourenwert runs, and does not follow later changes to the fields
        /// it reads.
        /// </summary>
        public decimal Retourenwert { get; set; }

        /// <summary>
        /// The value of the return: the quantity times the net purchase price and the costs per
        /// piece (repair, other costs, shipping).
        /// </summary>
        public void BerechneRetourenwert()
        {
            // Example: rvwp_menge 2, rvwp_ek_netto 40.00, rvwp_reparatur 5.00, both sonstiges
            // fields 0 and rvwp_versandkosten 3.00 give 2 × 48.00 = 96.00. The int quantity is
            // promoted to decimal, and a quantity of 0 gives 0 whatever the costs.
            Retourenwert = rvwp_menge * (rvwp_ek_netto + rvwp_reparatur + rvwp_sonstiges1 + rvwp_sonstiges2 + rvwp_versandkosten);
        }
    }
}
