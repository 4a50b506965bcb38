using System.Collections.Generic;

namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// A manual article for the export, with its properties and sizes.
    /// </summary>
    public class ManuellerArtikel
    {
        public List<KatalogArtikelEigenschaft> Eigenschaften { get; set; }
        public string Bildname { get; set; }
        public string KundenNr { get; set; }
        public IList<ManuellerArtikelGroesse> Groessen { get; set; }
    }
}
