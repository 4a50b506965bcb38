namespace GlobaleDefinitionen
{
    /// <summary>
    /// An article with the descriptions of its lookup values and its price summaries.
    /// </summary>
    public class Artikeldaten : Artikel
    {
        public ArtikeldatenErgaenzungen Weitere { get; set; }
        public ArtikeldatenKennzahlen Kennzahlen { get; set; }
    }
}
