namespace GlobaleDefinitionen
{
    /// <summary>
    /// Target sale price divided by the gross purchase price; 0 without a purchase price.
    /// </summary>
    public class KalkulationsBerechnerFaktorBrutto : IKalkulationsBerechner
    {
        public decimal BerechneKalkulation(decimal ekNetto, decimal ekBrutto, decimal vkSoll)
        {
            return ekBrutto == 0 ? 0 : vkSoll / ekBrutto;
        }
    }
}
