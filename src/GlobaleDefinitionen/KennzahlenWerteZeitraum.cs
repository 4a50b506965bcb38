namespace GlobaleDefinitionen
{
    /// <summary>
    /// Sales and goods receipt quantities of an article for a day (with its ISO week) or a month.
    /// </summary>
    public class KennzahlenWerteZeitraum : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int Jahr { get; set; }
        public int Monat { get; set; }
        public int Woche { get; set; }
        public int Tag { get; set; }
        public int Vk { get; set; }
        public int We { get; set; }
    }
}
