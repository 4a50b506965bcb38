/*
 * Extends a supplier order with one article position in a branch: its agru and aaus keys, the
 * supplier article numbers, the delivery date, the minimum quantity and the bpar extra fields.
 * Each row therefore repeats the header values of its order.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of a supplier order in a branch with its sizes and quantities.
    /// </summary>
    public class LieferantenBestellungDetails : LieferantenBestellung
    {
        public string aaus_bild_name { get; set; }
        public int agru_matchcode { get; set; }
        public int agru_key_agru { get; set; }
        public string agru_anr { get; set; }
        public string agru_libez { get; set; }
        public string aaus_lianr { get; set; }
        public string attr_vedes_lieferantenanr { get; set; }
        public DateTime bpar_liefzeit { get; set; }
        public string Sortiment { get; set; }
        public int bpag_key_fili { get; set; }
        public int ambm_mindest_menge { get; set; }
        /// <summary>
        /// Nullable, as are the other bpar extra fields, so a position may lack them.
        /// </summary>
        public int? bpar_valuta { get; set; }
        public int? bpar_fs_anzahl { get; set; }
        public string bpar_fs_eannr { get; set; }
        public string bpar_fs_name { get; set; }
        public byte? bpar_fs_nr { get; set; }
        /// <summary>
        /// Client, agru key, aaus key and running number of the bpag row.
        /// </summary>
        public byte bpag_mandant { get; set; }
        public int bpag_key_agru { get; set; }
        public byte bpag_key_aaus { get; set; }
        public short bpag_lfd_nr { get; set; }
        public string Weite { get; set; }
        public string Handelsmarke { get; set; }
        public string AnFiliale { get; set; }
    }
}
