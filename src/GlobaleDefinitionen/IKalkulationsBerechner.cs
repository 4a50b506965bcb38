namespace GlobaleDefinitionen
{
    /// <summary>
    /// Works out the mark-up factor of a price from the net and gross purchase price and the
    /// target sale price.
    /// </summary>
    public interface IKalkulationsBerechner
    {
        decimal BerechneKalkulation(decimal ekNetto, decimal ekBrutto, decimal vkSoll);
    }
}
