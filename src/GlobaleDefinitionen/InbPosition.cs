namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a receipt or stock-take, with the branch, staff and till it names.
    /// </summary>
    public class InbPosition : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int kabp_key_fili { get; set; }
        public byte kabp_kasse { get; set; }
        public int kabp_key_kast { get; set; }
        public int kabp_bonnr { get; set; }
        public int kabp_key_pers { get; set; }
        public decimal FiliFili { get; set; }
        public decimal PersPers { get; set; }
    }
}
