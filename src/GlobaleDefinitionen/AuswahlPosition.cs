/*
 * A plain data object for one Auswahl position: article and variant keys, size and manufacturer
 * texts, lending dates, prices, quantities and flags, with no logic of its own.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of an Auswahl.
    /// </summary>
    public class AuswahlPosition
    {
        public int KeyAgru { get; set; }
        public string Artikel { get; set; }
        public byte KeyAaus { get; set; }
        public string Groesse { get; set; }
        public string DruckGroesse { get; set; }
        public string Herstellerartikelnr { get; set; }
        public string Hersteller { get; set; }
        public int KeyLief { get; set; }
        public int BonPosition { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so a date never set reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime Rueckgabedatum { get; set; }
        public DateTime AusgeliehenAm { get; set; }
        public decimal VkWert { get; set; }
        public decimal VkSoll { get; set; }
        public int Menge { get; set; }
        public bool AuswahlStatus { get; set; }
        public int OffeneMenge { get; set; }
        public bool Furnitur { get; set; }
        public byte PosRef { get; set; }
        public decimal HerstellerNr { get; set; }
        public bool InRechnung { get; set; }
        public string Modell { get; set; }
    }
}
