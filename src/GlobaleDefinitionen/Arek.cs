using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The purchase price of a size position of an article variant from a date, row of dbo.arek.
    /// </summary>
    public class Arek
    {
        public byte arek_pos_ref { get; set; }
        public DateTime arek_ab { get; set; }
        public decimal? arek_netto { get; set; }
        public decimal? arek_brutto { get; set; }
    }
}
