namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size of a size range (grps_gg), row of dbo.grps.
    /// </summary>
    public class Grps : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte grps_mandant { get; set; }
        public string grps_gg { get; set; }
        public byte grps_pos_ref { get; set; }
        public string grps_groesse { get; set; }
        public string grps_druck { get; set; }
    }
}
