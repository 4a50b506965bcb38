namespace GlobaleDefinitionen
{
    /// <summary>
    /// The way new marketplace prices of a campaign are worked out.
    /// </summary>
    public class MarktplatzPreisBerechnung
    {
    }
}
