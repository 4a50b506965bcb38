namespace GlobaleDefinitionen
{
    /// <summary>
    /// How an order letter groups its positions.
    /// </summary>
    public enum BestellBriefGruppierung
    {
        JeBestellung,
        JeBestellungUndFiliale,
        Filiale
    }
}
