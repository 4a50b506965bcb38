namespace GlobaleDefinitionen
{
    /// <summary>
    /// Bank details, row of dbo.bank: bank_typ says whose (3 branch), bank_key_bank is that owner's key.
    /// </summary>
    public class Bank : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte bank_mandant { get; set; }
        public int bank_key_bank { get; set; }
        public byte bank_typ { get; set; }
        public string bank_name { get; set; }
        public string bank_iban { get; set; }
        public string bank_bic { get; set; }
    }
}
