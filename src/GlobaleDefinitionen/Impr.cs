/*
 * Holds one import or export message as read from dbo.impr, and ties it to the run, till, client
 * and branch it came from.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A message of an import or export, row of dbo.impr.
    /// </summary>
    public class Impr : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int impr_fehler_nr { get; set; }
        public int impr_impexp_nr { get; set; }
        public byte impr_typ { get; set; }
        public byte impr_kasse { get; set; }
        public byte impr_mandant { get; set; }
        public int impr_key_fili { get; set; }
        /// <summary>
        /// Status is text here, unlike the byte status of Imda.
        /// </summary>
        public string impr_status { get; set; }
        public string impr_tabelle { get; set; }
        public string impr_memo { get; set; }
        public DateTime impr_datum { get; set; }
        public string impr_key_table { get; set; }
        /// <summary>
        /// Nullable, so a message may have no processed mark.
        /// </summary>
        public byte? impr_bearbeitet { get; set; }
        public string impr_xml { get; set; }
    }
}
