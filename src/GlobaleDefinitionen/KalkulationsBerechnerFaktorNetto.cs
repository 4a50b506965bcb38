namespace GlobaleDefinitionen
{
    /// <summary>
    /// Target sale price divided by the net purchase price; 0 without a purchase price.
    /// </summary>
    public class KalkulationsBerechnerFaktorNetto : IKalkulationsBerechner
    {
        public decimal BerechneKalkulation(decimal ekNetto, decimal ekBrutto, decimal vkSoll)
        {
            return ekNetto == 0 ? 0 : vkSoll / ekNetto;
        }
    }
}
