/*
 * Maps one shop picture row: its keys, rank, file name and last editor with edit time; it only
 * carries data.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A shop picture of an article variant, row of dbo.shbi.
    /// </summary>
    public class Shbi : IAbbildung
    {
        public ElementStatus Status { get; set; }
        /// <summary>
        /// Picture number and rank are bytes, so each stays within 0 to 255.
        /// </summary>
        public byte shbi_bildnr { get; set; }
        public byte shbi_key_aaus { get; set; }
        public int shbi_key_agru { get; set; }
        public short shbi_key_shop { get; set; }
        public byte shbi_mandant { get; set; }
        public byte shbi_rang { get; set; }
        public string shbi_bildname { get; set; }
        /// <summary>
        /// Editor and edit time record the last change to the row.
        /// </summary>
        public short shbi_editor { get; set; }
        public DateTime shbi_editdat { get; set; }
    }
}
