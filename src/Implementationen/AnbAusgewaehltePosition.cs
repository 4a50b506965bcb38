using GlobaleDefinitionen;

namespace Implementationen
{
    /// <summary>
    /// A position chosen on the order processing screen, by order, article, goods receipt or
    /// dispatch advice.
    /// </summary>
    public class AnbAusgewaehltePosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int BestellNr { get; set; }
        public short LaufendeNr { get; set; }
        public int KeyAgru { get; set; }
        public int KeyWkop { get; set; }
        public short KeyWpar { get; set; }
        public int KeyDadk { get; set; }
    }
}
