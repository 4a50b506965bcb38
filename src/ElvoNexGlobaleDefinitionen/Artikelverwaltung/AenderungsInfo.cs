namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung
{
    /// <summary>
    /// How a change is applied: backdated onto the bookings, and whether labels or record cards
    /// are to be printed again.
    /// </summary>
    public class AenderungsInfo
    {
        public bool Rueckwirkend { get; set; }
        public bool Etiketten { get; set; }
        public bool Karteikarten { get; set; }
    }
}
