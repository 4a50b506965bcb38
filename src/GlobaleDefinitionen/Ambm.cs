namespace GlobaleDefinitionen
{
    /// <summary>
    /// The minimum order quantity of an article variant, row of dbo.ambm.
    /// </summary>
    public class Ambm : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte ambm_mandant { get; set; }
        public int ambm_key_agru { get; set; }
        public byte ambm_key_aaus { get; set; }
    }
}
