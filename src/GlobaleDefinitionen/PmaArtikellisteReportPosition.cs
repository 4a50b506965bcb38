/*
 * Flattens one article of a price campaign's article list into plain report fields: article keys
 * and numbers, supplier, branch, the old and new price with a quantity, and code and description
 * pairs (Farbe/FarbBez, Weite/WeiteBez, Handelmarke/HandelmarkeBez, Erlebnis/ErlebnisBez,
 * Saison/SaisonBez), plus goods group, running number and image name.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of the article list of a price campaign for reports.
    /// </summary>
    public class PmaArtikellisteReportPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// KeyAgru and KeyAaus have the int and byte types of the agru and aaus keys in Pmap and
        /// Pmvk.
        /// </summary>
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public string ArtikelNr { get; set; }
        public int IdentNr { get; set; }
        public string LiefArtikelNr { get; set; }
        public string Modell { get; set; }
        public string Bemerkung { get; set; }
        public int LieferantenNr { get; set; }
        public string Lieferant { get; set; }
        public int FilialNr { get; set; }
        public string Filiale { get; set; }
        public decimal AlterPreis { get; set; }
        public decimal NeuerPreis { get; set; }
        public int Menge { get; set; }
        public string Farbe { get; set; }
        public string FarbBez { get; set; }
        public string Weite { get; set; }
        public string WeiteBez { get; set; }
        public string Handelmarke { get; set; }
        public string HandelmarkeBez { get; set; }
        public string Erlebnis { get; set; }
        public string ErlebnisBez { get; set; }
        public byte Saison { get; set; }
        public string SaisonBez { get; set; }
        public string Warengruppe { get; set; }
        public int LaufendeNr { get; set; }
        public string Bildname { get; set; }
    }
}
