namespace GlobaleDefinitionen
{
    /// <summary>
    /// How the calculation factor of a price is worked out: sale price over the gross or over the
    /// net purchase price.
    /// </summary>
    public enum KalkulationsBerechnungsart
    {
        FaktorBrutto = 0,
        FaktorNetto = 1
    }
}
