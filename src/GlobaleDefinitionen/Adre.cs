namespace GlobaleDefinitionen
{
    /// <summary>
    /// An address, row of dbo.adre: adre_typ says whose (1 supplier, 2 customer, 3 branch,
    /// 5 client), adre_key_adre is that owner's key and adre_ansart the kind of address.
    /// </summary>
    public class Adre : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte adre_mandant { get; set; }
        public int adre_key_adre { get; set; }
        public byte adre_typ { get; set; }
        public short adre_ansart { get; set; }
        public byte adre_kategorie { get; set; }
        public string adre_name1 { get; set; }
        public string adre_name2 { get; set; }
        public string adre_firma { get; set; }
        public string adre_firma2 { get; set; }
        public string adre_strasse { get; set; }
        public string adre_plz { get; set; }
        public string adre_ort { get; set; }
        public string adre_land { get; set; }
    }
}
