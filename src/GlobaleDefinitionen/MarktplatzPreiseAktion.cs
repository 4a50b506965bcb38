namespace GlobaleDefinitionen
{
    /// <summary>
    /// A marketplace price campaign as MpaAktionMapper hands it out.
    /// </summary>
    public class MarktplatzPreiseAktion : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
