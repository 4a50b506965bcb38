namespace GlobaleDefinitionen
{
    /// <summary>
    /// One size of an invoice or goods-receipt position with its quantities and prices.
    /// </summary>
    public class InvGroesse
    {
        public byte PosRef { get; set; }
        public string Groesse { get; set; }
        public int Offen { get; set; }
        public int GesamtDispo { get; set; }
        public int WeMenge { get; set; }
        public int LsMenge { get; set; }
        public int ReMenge { get; set; }
        public decimal EkBruttoWe { get; set; }
        public decimal EkBruttoRe { get; set; }
        public decimal RabatteWe { get; set; }
        public decimal RabatteRe { get; set; }
        public decimal EkNettoWe { get; set; }
        public decimal EkNettoWeMitAnreizpraemie { get; set; }
        public decimal EkNettoRe { get; set; }
        public decimal Uvp { get; set; }
        public decimal VkAkt { get; set; }
        public decimal WeKosten { get; set; }
        public decimal ReKosten { get; set; }
        public int KeyWpag { get; set; }
        public int KeyAkez { get; set; }
        public int KeyWezi { get; set; }
        public short KeyIvop { get; set; }
        public Rechnungsstatus IvopStatus { get; set; }

        /// <summary>
        /// Net purchase price of the invoice less that of the goods receipt.
        /// </summary>
        public decimal DeltaEkNetto { get; set; }

        /// <summary>
        /// Sets the discounts of receipt and invoice, in percent of their gross purchase price,
        /// and the difference of their net purchase prices.
        /// </summary>
        public void ErmittelRabatteUndDelta()
        {
            RabatteWe = _Rabatt(EkBruttoWe, EkNettoWe);
            RabatteRe = _Rabatt(EkBruttoRe, EkNettoRe);
            DeltaEkNetto = EkNettoRe - EkNettoWe;
        }

        private static decimal _Rabatt(decimal brutto, decimal netto)
        {
            return brutto == 0 ? 0 : System.Math.Round((brutto - netto) * 100 / brutto, 2);
        }
    }
}
