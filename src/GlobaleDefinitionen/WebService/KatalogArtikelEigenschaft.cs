namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// A property of a catalogue article: Id and Typ name the Artikeleigenschaft, Wert is its text.
    /// </summary>
    public class KatalogArtikelEigenschaft
    {
        public string Id { get; set; }
        public string Typ { get; set; }
        public string Wert { get; set; }
    }
}
