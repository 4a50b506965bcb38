namespace GlobaleDefinitionen
{
    /// <summary>
    /// The size position a price is looked up for.
    /// </summary>
    public class GroesseSuche
    {
        public byte grps_pos_ref { get; set; }
    }
}
