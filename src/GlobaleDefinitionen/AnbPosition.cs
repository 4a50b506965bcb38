/*
 * Holds one article line of order processing together with its per-size breakdown in Groessen.
 * Most members are plain data, with keys (KeyAgru, KeyAaus, KeyLief, KeyFili and others) next to
 * their display texts (Lieferant, Filiale and others). The only computed value is DesAdvMenge,
 * which BerechneSummen totals from the sizes; it does not follow later changes, so BerechneSummen
 * has to be called again whenever Groessen or its quantities change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of the order processing (ANB): one article line of an order, goods receipt or
    /// dispatch advice with its sizes.
    /// </summary>
    public class AnbPosition : IAbbildung
    {
        public AnbPosition()
        {
            // Groessen starts as an empty list, so BerechneSummen gives 0 on a fresh position; the
            // public setter can still replace it, and a null list makes the sum throw
            // ArgumentNullException.
            Groessen = new List<AnbPositionGroesse>();
        }

        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int BestellNr { get; set; }
        public short LfdNr { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public int IdentNr { get; set; }
        public string Artikelnummer { get; set; }
        public string Hersteller { get; set; }
        public int KeyHerst { get; set; }
        public string Herstellerartikelnummer { get; set; }
        public string Lieferant { get; set; }
        public int KeyLief { get; set; }
        public string Lieferantenartikelnummer { get; set; }
        public string Modell { get; set; }
        public string Farbe { get; set; }
        public string Saison { get; set; }
        public string Weite { get; set; }
        public string Handelsmarke { get; set; }
        public bool EdiArtikel { get; set; }
        public string EigeneAuftragsnummer { get; set; }
        public string Bemerkungsfeld { get; set; }
        public string Bemerkung { get; set; }
        public string Lieferantenauftragsnummer { get; set; }
        public string Lieferscheinnummer { get; set; }
        /// <summary>
        /// Liefertermin, Wareneingangsdatum and RechnungsDatum are non-nullable, so an unassigned
        /// value reads as DateTime.MinValue, unlike the nullable Geprueft.
        /// </summary>
        public DateTime Liefertermin { get; set; }
        public DateTime Wareneingangsdatum { get; set; }
        public string Filiale { get; set; }
        public int KeyFili { get; set; }
        public decimal EkNettoEinzelpreis { get; set; }
        public decimal EkBruttoEinzelpreis { get; set; }
        public string Bestellstatus { get; set; }
        public string Bildname { get; set; }
        public IList<AnbPositionGroesse> Groessen { get; set; }
        public string Rechnungsnummer { get; set; }
        public int Valuta { get; set; }
        public string Beig { get; set; }
        public short KeySaison { get; set; }
        public int KeyWkop { get; set; }
        public short KeyWpar { get; set; }
        public int KeyWpag { get; set; }
        public string Paketnummer { get; set; }
        public string Versandnummer { get; set; }
        public string Referenznummer { get; set; }
        public byte DesAdvStatus { get; set; }
        public DateTime RechnungsDatum { get; set; }
        /// <summary>
        /// KeyVert and KeyAkez are nullable here, whereas AnbPositionGroesse holds them as plain
        /// int.
        /// </summary>
        public int? KeyVert { get; set; }
        public int? KeyAkez { get; set; }
        public DateTime? Geprueft { get; set; }
        public string AuftragsSaison { get; set; }
        public short KeyAuftragsSaison { get; set; }
        public string Verteilung { get; set; }
        public int? KeyFiliLieferort { get; set; }
        public string Warengruppe { get; set; }
        public string VedesLieferantenAnr { get; set; }
        public string Waehrung { get; set; }
        public decimal Kurs { get; set; }

        /// <summary>
        /// Quantity advised by dispatch advices over all sizes; set by BerechneSummen.
        /// </summary>
        public int DesAdvMenge { get; private set; }

        public void BerechneSummen()
        {
            // Enumerable.Sum over ints runs checked, so a total beyond int.MaxValue throws
            // OverflowException; an empty list gives 0. Example: sizes with 4, 0 and 2 advised
            // give DesAdvMenge 6.
            DesAdvMenge = Groessen.Sum(x => x.DesAdvMenge);
        }
    }
}
