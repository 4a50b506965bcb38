/*
 * Holds one size-breakdown row as column-named properties. bafs_menge is the only nullable one, so
 * an unset quantity stays null. Every other unset field reads as 0 or null.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// A size-breakdown line of an order position, row of dbo.bafs.
    /// </summary>
    public class Bafs : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public byte bafs_pos_ref { get; set; }
        public short bafs_lfd_nr { get; set; }
        public byte bafs_key_aaus { get; set; }
        public int bafs_key_agru { get; set; }
        public byte bafs_mandant { get; set; }
        public int bafs_bestnr { get; set; }
        public byte bafs_fs_nr { get; set; }
        public string bafs_fs_name { get; set; }
        public decimal? bafs_menge { get; set; }
        public byte bafs_statusbest { get; set; }
        public string bafs_ean { get; set; }
    }
}
