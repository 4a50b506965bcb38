/*
 * Maps one dbo.rvwp row onto properties named after its columns, plus the shared ElementStatus
 * Status. The row holds the article, customer, branch and supplier keys, purchase and sale prices,
 * and dates. It also holds separate customer and supplier status bytes and the texts of the
 * return. Nullable members keep a missing value as null rather than 0 or a default date. Nothing
 * here ties one property to another.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A return position, row of dbo.rvwp.
    /// </summary>
    public class Rvwp : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte rvwp_mandant { get; set; }
        public int rvwp_key_rvwp { get; set; }
        public short rvwp_retourenart { get; set; }
        public int rvwp_key_lief { get; set; }
        public int rvwp_key_agru { get; set; }
        public byte rvwp_key_aaus { get; set; }
        /// <summary>
        /// rvwp_key_kund is nullable, so a position without a customer holds null, while
        /// rvwp_key_kdap is a plain int.
        /// </summary>
        public int? rvwp_key_kund { get; set; }
        public int rvwp_key_kdap { get; set; }
        public int rvwp_key_fili { get; set; }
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
        public DateTime? rvwp_erledigungsdatum { get; set; }
        public bool rvwp_kunde_hat_ersatz { get; set; }
        public bool rvwp_bestand_reduzieren { get; set; }
        public decimal rvwp_ek_brutto { get; set; }
        public decimal rvwp_rabatt_proz { get; set; }
        public decimal rvwp_ek_netto { get; set; }
        public decimal rvwp_reparatur { get; set; }
        public decimal rvwp_sonstiges1 { get; set; }
        public decimal rvwp_sonstiges2 { get; set; }
        public decimal rvwp_vk_ist_brutto { get; set; }
        /// <summary>
        /// Holds a StatusKundeEnum value as a raw byte: 0 KundeOffen, 1 KundeInformiert, 9
        /// KundeErledigt; a cast of any other byte gives an unnamed enum value.
        /// </summary>
        public byte rvwp_status_kunde { get; set; }
        /// <summary>
        /// Holds a StatusLieferantEnum value as a raw byte: 0 LieferantOffen, 3 RetoureVorbereitet,
        /// 9 LieferantErledigt.
        /// </summary>
        public byte rvwp_status_lieferant { get; set; }
        public string rvwp_retourennummer { get; set; }
        public string rvwp_ruecksendenummer { get; set; }
        public DateTime rvwp_anlagedatum { get; set; }
        public string rvwp_bemerkung { get; set; }
        public string rvwp_ersatztext { get; set; }
        public string rvwp_reva { get; set; }
        public decimal rvwp_versandkosten { get; set; }
        public decimal rvwp_versandkosten_mwst_proz { get; set; }
        public decimal rvwp_kosten_mwst_proz { get; set; }
        public short? rvwp_kund_benachrichtigung { get; set; }
        public DateTime? rvwp_kund_benachrichtigt_am { get; set; }
        public bool rvwp_vertrauenslimit { get; set; }
        public short rvwp_adre_ansart { get; set; }
        public byte rvwp_status { get; set; }
        /// <summary>
        /// rvwp_editor is a short, matching ServerParameter.Editor, while Rvwb stores its editor as
        /// an int.
        /// </summary>
        public short rvwp_editor { get; set; }
        public DateTime rvwp_editdat { get; set; }
        public int rvwp_retouren_posnr { get; set; }
        public decimal rvwp_gutschriftswert { get; set; }
        public DateTime? rvwp_antwort_datum { get; set; }
        public bool rvwp_bestand_gebucht { get; set; }
        public int? rvwp_key_fili_bestand { get; set; }
        public bool rvwp_kunde_informiert { get; set; }
        public int? rvwp_key_grund { get; set; }
        public int? rvwp_key_wunsch { get; set; }
        /// <summary>
        /// rvwp_key_wo is an int?, the same type as RvwListenUpdate.KeyWo.
        /// </summary>
        public int? rvwp_key_wo { get; set; }
        /// <summary>
        /// The kasse number, the bon number and their _bereinigt counterparts are independent
        /// properties; setting one does not update its partner.
        /// </summary>
        public string rvwp_retourennummer_kasse { get; set; }
        public string rvwp_retourennummer_kasse_bereinigt { get; set; }
        public string rvwp_bonnr_bereinigt { get; set; }
        public byte? rvwp_antwortart { get; set; }
        public decimal? rvwp_gutscheinwert { get; set; }
        public string rvwp_kopfzeile { get; set; }
        public DateTime? rvwp_kunde_veroeffentlicht_am { get; set; }
        public int? rvwp_key_guts { get; set; }
        public string rvwp_bemerkungkundenanschreiben { get; set; }
        /// <summary>
        /// RvwListenUpdate carries Retoure and Reklamation as plain bool, unlike its nullable
        /// members, so those two always hold a value there.
        /// </summary>
        public bool rvwp_retoure { get; set; }
        public bool rvwp_reklamation { get; set; }
        public short rvwp_anlageeditor { get; set; }
        public int? rvwp_key_rvwp_ursprung { get; set; }
    }
}
