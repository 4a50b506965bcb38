namespace GlobaleDefinitionen
{
    /// <summary>
    /// A chosen result column of a list, row of dbo.ferg; the reference points into the list
    /// definitions.
    /// </summary>
    public class Ferg : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public short ferg_listenreferenz { get; set; }
    }
}
