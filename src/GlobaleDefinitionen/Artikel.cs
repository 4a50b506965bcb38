using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article variant: its base data (agru) and variant data (aaus) with prices and
    /// assortments.
    /// </summary>
    public class Artikel : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Agru Grunddaten { get; set; }
        public Aaus Ausfuehrung { get; set; }
        public Ambm ArtikelMindestBestellMenge { get; set; }
        public Artikelpreise Artikelpreise { get; set; }
        public ObservableCollection<ArtikelSortiment> ArtikelSortimente { get; set; }

        /// <summary>
        /// The price positions of Artikelpreise.
        /// </summary>
        public ObservableCollection<PreisPosition> Preise
        {
            get { return Artikelpreise == null ? null : Artikelpreise.Preise; }
        }
    }
}
