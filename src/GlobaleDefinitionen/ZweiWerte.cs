namespace GlobaleDefinitionen
{
    /// <summary>
    /// A row of two values, a text and a number (ZweiWerteMapper).
    /// </summary>
    public class ZweiWerte : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string Text { get; set; }
        public int Wert { get; set; }
    }
}
