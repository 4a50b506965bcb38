namespace GlobaleDefinitionen
{
    /// <summary>
    /// A branch of an order letter with its address and bank details.
    /// </summary>
    public class BestellFiliale : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Fili Fili { get; set; }
        public Adre Adre { get; set; }
        public Bank Bank { get; set; }
    }
}
