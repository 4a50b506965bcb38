/*
 * Holds one line of the transfer overview as flat properties. The line covers the article size,
 * the delivery-note numbers, the sending and receiving branch, and the user and dates. It also
 * holds the quantities, a sale value, a day count and the transfer status. It has no logic, and
 * Status is the shared ElementStatus.
 */
using System;
using GlobaleDefinitionen.Enum.Transferbeleg;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A line of the transfer overview: an article size sent from one branch to another.
    /// </summary>
    public class TrfsPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public byte PosRef { get; set; }
        public string ArtikelLieferscheinnummer { get; set; }
        public string PaketLieferscheinnummer { get; set; }
        public string Artikelnummer { get; set; }
        public string Modell { get; set; }
        public string Hersteller { get; set; }
        public string Herstellerartikelnummer { get; set; }
        public string Groesse { get; set; }
        public string Bildname { get; set; }
        public string Lagerplatz { get; set; }
        public string VonFiliale { get; set; }
        public string AnFiliale { get; set; }
        /// <summary>
        /// VonFiliFili and AnFiliFili are decimals, separate from the int keys VonKeyFili and
        /// AnKeyFili; each of the four is set on its own.
        /// </summary>
        public decimal VonFiliFili { get; set; }
        public decimal AnFiliFili { get; set; }
        public int VonKeyFili { get; set; }
        public int AnKeyFili { get; set; }
        public string Benutzer { get; set; }
        public DateTime Buchungsdatum { get; set; }
        public DateTime AnlageDatum { get; set; }
        public DateTime EditDatum { get; set; }
        /// <summary>
        /// Empfangen is nullable, so a line without a receipt date holds null.
        /// </summary>
        public DateTime? Empfangen { get; set; }
        public int Menge { get; set; }
        public int Offen { get; set; }
        public decimal VkAktWert { get; set; }
        public int Tage { get; set; }
        /// <summary>
        /// StatusTransfer comes from GlobaleDefinitionen.Enum.Transferbeleg, imported above.
        /// </summary>
        public StatusTransfer StatusTransfer { get; set; }
    }
}
