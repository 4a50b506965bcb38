/*
 * Holds one customer's share of an order position read from dbo.diku, together with the article,
 * size, branch, manufacturer and prices joined to it. It is plain data with no logic, so whoever
 * loads the row fills every value, including the flag that says whether the price may be reduced.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A customer's share of an order position (row of dbo.diku) with article, size, branch and prices.
    /// </summary>
    public class KundeEinerDispoZuordnenAuswahl : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte Mandant { get; set; }
        public int KeyDiku { get; set; }
        public int BestellNr { get; set; }
        public int KeyFili { get; set; }
        public int FilialNr { get; set; }
        public string Filiale { get; set; }
        public string FilialLand { get; set; }
        public int KeyHerst { get; set; }
        public int HerstellerNr { get; set; }
        public string Hersteller { get; set; }
        /// <summary>
        /// The quantity of this customer's share, not of the whole position.
        /// </summary>
        public int Menge { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public byte PosRef { get; set; }
        public string Artikelnummer { get; set; }
        public string Modell { get; set; }
        public short MwstKz { get; set; }
        public string Herstellerartikelnr { get; set; }
        public string BildName { get; set; }
        public string Groessengang { get; set; }
        public string Groesse { get; set; }
        public string DruckGroesse { get; set; }
        public string OriginalGroesse { get; set; }
        /// <summary>
        /// Purchase price gross and net, then the target and current sale prices gross; no net sale
        /// price is carried here.
        /// </summary>
        public decimal EkBrutto { get; set; }
        public decimal EkNetto { get; set; }
        public decimal VkSollBrutto { get; set; }
        public decimal VkAktBrutto { get; set; }
        public bool KannDieserPreisReduziertWerden { get; set; }
    }
}
