namespace GlobaleDefinitionen
{
    /// <summary>
    /// The key figures of an article.
    /// </summary>
    public class ArtikeldatenKennzahlen
    {
    }
}
