namespace GlobaleDefinitionen
{
    /// <summary>
    /// The list definitions of the article lists, handed to the SQL builders.
    /// </summary>
    public class ArtikellistenDefinitionen
    {
    }
}
