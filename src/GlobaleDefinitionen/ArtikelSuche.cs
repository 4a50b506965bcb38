namespace GlobaleDefinitionen
{
    /// <summary>
    /// The article variant a price is looked up for.
    /// </summary>
    public class ArtikelSuche
    {
        public int agru_key_agru { get; set; }
        public int aaus_key_aaus { get; set; }
    }
}
