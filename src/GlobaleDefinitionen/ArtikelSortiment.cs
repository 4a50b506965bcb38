using System.Collections.ObjectModel;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An assortment header with its positions.
    /// </summary>
    public class ArtikelSortiment : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Afsk Kopf { get; set; }
        public ObservableCollection<Afsg> Positionen { get; set; }
    }
}
