/*
 * Holds an incoming invoice header with the totals of its goods receipts. ErmittelRabatt derives
 * the percent discount from EkBrutto and EkNetto, so both must be set before it runs.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The header of an incoming invoice (dbo.ivok) with the totals of its goods receipts.
    /// </summary>
    public class InvRechnungskopf : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public bool Erledigt { get; set; }
        public short IvokKeyIvok { get; set; }
        public int IvokKeyIvod { get; set; }
        public int IvokKeyLief { get; set; }
        public Rechnungsstatus Rechnungsstatus { get; set; }
        public string Rechnungsnummer { get; set; }
        public DateTime Rechnungsdatum { get; set; }
        public int AnzahlPositionen { get; set; }
        public int Rechnungsmenge { get; set; }
        public int Wareneingangsmenge { get; set; }
        public decimal WareneingangsBetrag { get; set; }
        public decimal EkNettoWeMitAnreizpraemie { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal EkNetto { get; set; }
        public decimal Zuschlag { get; set; }
        public decimal Abschlag { get; set; }
        public decimal MwstBetrag { get; set; }
        public decimal RechnungsBetrag { get; set; }
        public DateTime Bearbeitungsdatum { get; set; }
        /// <summary>
        /// Kept apart from RechnungsBetrag and MwstBetrag; nothing here ties the three together.
        /// </summary>
        public decimal RechnungsBetragInklMwst { get; set; }
        public string Lieferant { get; set; }

        /// <summary>
        /// Discount of the invoice in percent of its gross purchase price.
        /// </summary>
        public decimal Rabatt { get; set; }

        public void ErmittelRabatt()
        {
            // Rounds to two places with the default banker's rounding. For example, EkBrutto 200
            // and EkNetto 150 give 25, and an EkBrutto of 0 gives 0 instead of a division error.
            Rabatt = EkBrutto == 0 ? 0 : Math.Round((EkBrutto - EkNetto) * 100 / EkBrutto, 2);
        }
    }
}
