namespace GlobaleDefinitionen.Einstellungenverwaltung
{
    /// <summary>
    /// A setting of the user, row of dbo.aein; for a list it names a chosen result column by its
    /// field name in aein_wert.
    /// </summary>
    public class Aein : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string aein_wert { get; set; }
    }
}
