using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The values of the receipt overview filter; empty, 0 or null means no condition.
    /// </summary>
    public class KassenbonUebersichtFilterParameter
    {
        public string BonNr { get; set; }
        public int KeyFili { get; set; }
        public int KeyKund { get; set; }
        public int KeyAgru { get; set; }
        public string GutscheinNr { get; set; }
        public DateTime? Von { get; set; }
        public DateTime? Bis { get; set; }
    }
}
