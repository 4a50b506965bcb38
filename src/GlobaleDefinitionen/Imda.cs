/*
 * Holds one imported record as read from dbo.imda, with its data kept as a single text next to the
 * import number, type, status and editor.
 */
using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A record of an import file, row of dbo.imda.
    /// </summary>
    public class Imda : IAbbildung
    {
        public ElementStatus Status { get; set; }
        public int imda_satznr { get; set; }
        public int imda_importnr { get; set; }
        public byte imda_importtyp { get; set; }
        public byte imda_mandant { get; set; }
        public string imda_daten { get; set; }
        public byte imda_status { get; set; }
        public short imda_editor { get; set; }
        public DateTime imda_editdat { get; set; }
        /// <summary>
        /// Nullable, so a record may carry no bkor number.
        /// </summary>
        public int? imda_bkor_nummer { get; set; }
    }
}
