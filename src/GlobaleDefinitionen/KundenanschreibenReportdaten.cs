/*
 * Holds everything a customer letter about a return prints: logo and layout texts, the sender line
 * and the client's address, the customer's address fields, voucher data, and the return details
 * taken from rvwp. It only carries values, so whoever loads it decides which fields are filled.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The data of the customer letter of a return.
    /// </summary>
    public class KundenanschreibenReportdaten : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public short LogoAusrichtung { get; set; }
        public string LogoDateiname { get; set; }
        public DateTime Druckdatum { get; set; }
        public string Absenderzeile { get; set; }
        public string MandantenAnschrift { get; set; }
        public string Betreff { get; set; }
        public string Belegangaben { get; set; }
        public string AdressFusszeile { get; set; }
        public string BelegFusszeile { get; set; }
        public decimal kund_kund { get; set; }
        public string Gutscheinnr { get; set; }
        /// <summary>
        /// Nullable, like rvwp_gutscheinwert, so either value may be absent.
        /// </summary>
        public decimal? Gutscheinwert { get; set; }
        /// <summary>
        /// The voucher date is kept as text, unlike Druckdatum, which is a DateTime.
        /// </summary>
        public string Gutscheindatum { get; set; }
        public string adre_name1 { get; set; }
        public string adre_name2 { get; set; }
        public string adre_firma { get; set; }
        public string adre_firma2 { get; set; }
        public string anre_kurz { get; set; }
        public string kdap_name { get; set; }
        public string kdap_position { get; set; }
        public string adre_strasse { get; set; }
        public string adre_Hausnummer { get; set; }
        public string adre_land { get; set; }
        public string adre_plz { get; set; }
        public string adre_ort { get; set; }
        /// <summary>
        /// The post-box fields sit beside the street address, with their own town and postcode.
        /// </summary>
        public string adre_pofa { get; set; }
        public string adre_pofa_ort { get; set; }
        public string adre_plzpofa { get; set; }
        public string adre_infix { get; set; }
        public string adre_titel { get; set; }
        /// <summary>
        /// The return fields come from rvwp, with two return numbers, one of them for the till.
        /// </summary>
        public string rvwp_bonnr { get; set; }
        public byte? rvwp_antwortart { get; set; }
        public decimal? rvwp_gutscheinwert { get; set; }
        public string rvwp_kopfzeile { get; set; }
        public string rvwp_retourennummer { get; set; }
        public string rvwp_retourennummer_kasse { get; set; }
    }
}
