namespace GlobaleDefinitionen
{
    /// <summary>
    /// The head of a return document: the supplier with its address and association.
    /// </summary>
    public class RetourenBelegkopf : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public Lief Lief { get; set; }
        public Adre Adre { get; set; }
        public Vere Vere { get; set; }
        public bool LieferantIstVereinigung { get; set; }
    }
}
