using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The article of a delivery-note position with its sizes.
    /// </summary>
    public class TfLsArtikel
    {
        public string Artikelnummer { get; set; }
        public string HerstellerArtNr { get; set; }
        public string Hersteller { get; set; }
        public int KeyAgru { get; set; }
        public string Lagerplatz { get; set; }
        public string Bildname { get; set; }
        public string IposBarcode { get; set; }
        public IList<TfLsArtikelGroessen> Groessen { get; set; }
        public int Menge { get; set; }
        public int MengeOffen { get; set; }

        /// <summary>
        /// Sums the quantity and the open quantity of the sizes.
        /// </summary>
        public void ErmittelMengen()
        {
            Menge = Groessen == null ? 0 : Groessen.Sum(g => g.Menge);
            MengeOffen = Groessen == null ? 0 : Groessen.Sum(g => g.MengeOffen);
        }
    }
}
