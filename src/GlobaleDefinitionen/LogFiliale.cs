namespace GlobaleDefinitionen
{
    /// <summary>
    /// A branch of the client as the label printing lists it.
    /// </summary>
    public class LogFiliale : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int KeyFili { get; set; }
        public decimal FilialNummer { get; set; }
        public string FilialBezeichnung { get; set; }
    }
}
