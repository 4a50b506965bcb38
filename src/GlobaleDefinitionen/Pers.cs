namespace GlobaleDefinitionen
{
    /// <summary>
    /// A member of staff, row of dbo.pers.
    /// </summary>
    public class Pers : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int pers_key_pers { get; set; }
        public decimal pers_pers { get; set; }
        public string pers_kurz { get; set; }
    }
}
