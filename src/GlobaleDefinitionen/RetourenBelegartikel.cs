/*
 * Holds one article line of a return document, flattened for output. It has the return position
 * key KeyRvwp, the supplier with return terms and trust limit, return number and position,
 * quantity, purchase prices and costs, and the reason, wish and place texts. It also has article
 * numbers on the supplier, association and manufacturer side, VAT rates, branch, and who published
 * it.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article line of a return document.
    /// </summary>
    public class RetourenBelegartikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int KeyRvwp { get; set; }
        public int KeyLief { get; set; }
        public int LieferantenNr { get; set; }
        public string LiefVerein { get; set; }
        public string LiefKurz { get; set; }
        public string RetourenKonditionen { get; set; }
        public bool MitVertrauenslimit { get; set; }
        /// <summary>
        /// RetourePosition keeps only the bool rvwp_vertrauenslimit; here the flag
        /// MitVertrauenslimit and the decimal amount Vertrauenslimit are separate.
        /// </summary>
        public decimal Vertrauenslimit { get; set; }
        public short LiefAnsartRetoure { get; set; }
        public string Retourennummer { get; set; }
        public int RetourenPosNr { get; set; }
        public byte StatusLieferant { get; set; }
        public DateTime LetzteAenderung { get; set; }
        public short SteuerArt { get; set; }
        /// <summary>
        /// Menge is decimal here, while rvwp_menge in RetourePosition is int.
        /// </summary>
        public decimal Menge { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal Reparatur { get; set; }
        public decimal Versandkosten { get; set; }
        public string Reklamationsgrund { get; set; }
        public string Erledigungswunsch { get; set; }
        public string Wo { get; set; }
        public decimal Sonstiges1 { get; set; }
        public decimal Sonstiges2 { get; set; }
        /// <summary>
        /// Wareneingang is nullable, while LetzteAenderung and Veroeffentlichungsdatum are not, so
        /// an unset one of those holds DateTime.MinValue.
        /// </summary>
        public DateTime? Wareneingang { get; set; }
        public string ArtikelNr { get; set; }
        public int KeyHerst { get; set; }
        /// <summary>
        /// The Aaus fields pair an article number with its Ausf string for supplier, association
        /// and manufacturer.
        /// </summary>
        public string AausLiAnr { get; set; }
        public string AausLiefAusf { get; set; }
        public string AausAnrVerein { get; set; }
        public string AausVereAusf { get; set; }
        public string AausHerstAnr { get; set; }
        public string AausHerstAusf { get; set; }
        public string LieferantenArtikelnummer { get; set; }
        public string LieferantenArtikelAusfuerung { get; set; }
        public string Groesse { get; set; }
        public string Modell { get; set; }
        public decimal MwstProzent { get; set; }
        public decimal VersandkostenMwstProzent { get; set; }
        public decimal KostenMwstProzent { get; set; }
        public int KeyFili { get; set; }
        public string Bemerkung { get; set; }
        public string LetzterBearbeiter { get; set; }
        public string Lieferscheinnummer { get; set; }
        public string Versandart { get; set; }
        public string Veroeffentlicher { get; set; }
        public string VerTelefon { get; set; }
        public string VerEmail { get; set; }
        public DateTime Veroeffentlichungsdatum { get; set; }
    }
}
