namespace GlobaleDefinitionen
{
    /// <summary>
    /// An open order position size that no customer has been assigned to yet.
    /// </summary>
    public class KundeEinerDispoZuordnenPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string Auftragsnummer { get; set; }
        public string Groesse { get; set; }
        public int Menge { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public byte PosRef { get; set; }
        public int KeyFili { get; set; }
        public short LfdNr { get; set; }
    }
}
