/*
 * Carries the fields that an invoice position and a goods-receipt position share, so
 * InvRechnungsposition and InvWareneingang can be handled alike. BerechneSummen derives the
 * position's open quantity from its list of InvGroesse sizes, so that list must be set before it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// What an invoice position and a goods-receipt position share: the article, the documents,
    /// the prices and the sizes.
    /// </summary>
    public abstract class InvPositionsBasis : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public bool IstRechnung { get; set; }
        public int KeyAgru { get; set; }
        public string RechnungsNr { get; set; }
        public string ArtikelBild { get; set; }
        public string ArtikelNr { get; set; }
        public string Hersteller { get; set; }
        public string Herstellerartikelnummer { get; set; }
        public string EigeneAuftragsnummer { get; set; }
        public string Lieferscheinnummer { get; set; }
        public DateTime Liefertermin { get; set; }
        public DateTime Wareneingangsdatum { get; set; }
        public string Lieferant { get; set; }
        public int KeyLief { get; set; }
        public string LieferantArtNr { get; set; }
        public string LieferantAuftragsNr { get; set; }
        public string Filiale { get; set; }
        public string Model { get; set; }
        public string Farbe { get; set; }
        public string Saison { get; set; }
        public string Weite { get; set; }
        public bool Edi { get; set; }
        public int KeyWkop { get; set; }
        public short KeyWpar { get; set; }
        public int KeyIvod { get; set; }
        public short KeyIvok { get; set; }
        /// <summary>
        /// Prices come in pairs for goods receipt (We) and invoice (Re), and InvGroesse holds the
        /// same pairs for each size.
        /// </summary>
        public decimal EkBruttoWe { get; set; }
        public decimal EkBruttoRe { get; set; }
        public decimal EkNettoWe { get; set; }
        public decimal EkNettoRe { get; set; }
        public decimal EkNettoWeMitAnreizpraemie { get; set; }
        public Rechnungsstatus PositionsStatus { get; set; }
        /// <summary>
        /// May be null, in which case BerechneSummen gives 0.
        /// </summary>
        public IList<InvGroesse> Groessen { get; set; }

        /// <summary>
        /// The open quantity of all sizes.
        /// </summary>
        public int Offen { get; set; }

        public void BerechneSummen()
        {
            // Sums the Offen of each size: sizes with 2, 0 and 3 open give 5. The value goes stale
            // when the sizes change and is only brought up to date by calling this again.
            Offen = Groessen == null ? 0 : Groessen.Sum(x => x.Offen);
        }
    }
}
