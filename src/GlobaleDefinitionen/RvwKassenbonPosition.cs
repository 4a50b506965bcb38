/*
 * Carries one till-receipt line behind a return as flat properties. It holds the article (KeyAgru,
 * KeyAaus, PosRef, size, model and width), purchase prices, quantity, supplier, branch, customer,
 * and the customer's address and contact data. It has no logic; each value is set and read on its
 * own. Status is the same ElementStatus that the other row types here carry.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A till-receipt line behind a return, with purchase prices, supplier, branch, customer and address.
    /// </summary>
    public class RvwKassenbonPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public DateTime Kaufdatum { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public string ArtikelNr { get; set; }
        public string HestellerartikelNr { get; set; }
        public string BildName { get; set; }
        public byte PosRef { get; set; }
        public string Groesse { get; set; }
        public string GrpsGroesse { get; set; }
        public string Modell { get; set; }
        public string Weite { get; set; }
        public string WeitBez { get; set; }
        /// <summary>
        /// WeDatum is nullable, so a line without a goods-receipt date holds null rather than a
        /// default date.
        /// </summary>
        public DateTime? WeDatum { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkKosten { get; set; }
        public decimal RabattProz { get; set; }
        public decimal VkIstHauswaer { get; set; }
        public int Menge { get; set; }
        public decimal LieferantenRabatt { get; set; }
        public int KeyLief { get; set; }
        public int LieferantenNr { get; set; }
        public string Lieferant { get; set; }
        public string LiefRetourenKonditionen { get; set; }
        public bool LiefMitVertrauenslimit { get; set; }
        public int KeyFili { get; set; }
        /// <summary>
        /// KeyFili, FilialNr and Filiale are three independent values, as are the supplier and
        /// customer triples; setting one leaves the others unchanged.
        /// </summary>
        public int FilialNr { get; set; }
        public string Filiale { get; set; }
        public int KeyKund { get; set; }
        public int KundenNr { get; set; }
        public string Kunde { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public string Firma { get; set; }
        public short Anschriftsart { get; set; }
        /// <summary>
        /// IstPostfachAdresse is a separate flag, and the street fields and the Postfach fields are
        /// stored side by side whatever it says.
        /// </summary>
        public bool IstPostfachAdresse { get; set; }
        public string Strasse { get; set; }
        public string Hausnummer { get; set; }
        public string Plz { get; set; }
        public string Ort { get; set; }
        public string Land { get; set; }
        public string Postfach { get; set; }
        public string PlzPostfach { get; set; }
        public string PostfachOrt { get; set; }
        public string Telefon { get; set; }
        public string Telefax { get; set; }
        public string MobilTel { get; set; }
        public string Email { get; set; }
        public string KdapName { get; set; }
        public string KdapPosition { get; set; }
    }
}
