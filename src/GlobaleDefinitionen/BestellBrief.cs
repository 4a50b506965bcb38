namespace GlobaleDefinitionen
{
    /// <summary>
    /// An order letter; BestellBriefMapper holds no query for it.
    /// </summary>
    public class BestellBrief : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
