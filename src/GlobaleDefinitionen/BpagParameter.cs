namespace GlobaleDefinitionen
{
    /// <summary>
    /// The key of an order position size (row of dbo.bpag).
    /// </summary>
    public class BpagParameter
    {
        public int KeyFili { get; set; }
        public short LfdNr { get; set; }
        public byte KeyAaus { get; set; }
        public int KeyAgru { get; set; }
        public int BestNr { get; set; }
    }
}
