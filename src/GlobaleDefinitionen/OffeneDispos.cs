/*
 * Carries one size of an open order position: the bpag_ keys, quantities and prices, the bafs_ and
 * bpar_ size and delivery data, and the branch, order and supplier that belong to it.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// An open order position size with its order, branch and supplier, as OffeneDisposMapper reads it.
    /// </summary>
    public class OffeneDispos : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public string grps_groesse { get; set; }
        public int bpag_key_agru { get; set; }
        public byte bpag_key_aaus { get; set; }
        public int bpag_key_fili { get; set; }
        public int bpag_bestnr { get; set; }
        public short bpag_lfd_nr { get; set; }
        public byte bpag_pos_ref { get; set; }
        public decimal bpag_menge { get; set; }
        /// <summary>
        /// Nullable, unlike bpag_menge, so code that sums it must turn null into a number itself,
        /// as OrderDetail.BerechneSummen does with ?? 0 for the field of the same name.
        /// </summary>
        public decimal? bpag_eing_menge { get; set; }
        public decimal bpag_ek_brutto { get; set; }
        public decimal bpag_ek { get; set; }
        public decimal bpag_vk_soll_brutto { get; set; }
        public string bafs_fs_name { get; set; }
        public decimal bafs_menge { get; set; }
        public byte bafs_fs_nr { get; set; }
        public int? bpar_fs_anzahl { get; set; }
        public string bpar_fs_eannr { get; set; }
        public DateTime bpar_liefzeit { get; set; }
        public decimal? fili_fili { get; set; }
        public string fili_kurz { get; set; }
        public string lief_kurz { get; set; }
        public int bkop_key_lief { get; set; }
        public string bkop_Auftragsnr { get; set; }
    }
}
