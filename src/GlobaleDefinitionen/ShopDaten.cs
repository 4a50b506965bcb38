namespace GlobaleDefinitionen
{
    /// <summary>
    /// The shop data of an article; ShopDatenMapper holds no query for it.
    /// </summary>
    public class ShopDaten : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
