/*
 * Holds one branch row for BestellFiliale and BestellSortimente; its Status decides whether
 * DatenMapper.Speichere inserts or updates it.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A branch, row of dbo.fili.
    /// </summary>
    public class Fili : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte fili_mandant { get; set; }
        public int fili_key_fili { get; set; }
        public decimal fili_fili { get; set; }
        public string fili_kurz { get; set; }
    }
}
