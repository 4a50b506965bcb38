namespace GlobaleDefinitionen
{
    /// <summary>
    /// The company data of an order letter: client, company record and address.
    /// </summary>
    public class BestellMandant : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Mans Mans { get; set; }
        public Adre Adre { get; set; }
        public Mand Mand { get; set; }
    }
}
