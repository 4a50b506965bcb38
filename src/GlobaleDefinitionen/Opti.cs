namespace GlobaleDefinitionen
{
    /// <summary>
    /// An option of a client, row of dbo.opti.
    /// </summary>
    public class Opti : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte opti_mandant { get; set; }
        public int opti_option { get; set; }
        public string opti_wert { get; set; }
    }
}
