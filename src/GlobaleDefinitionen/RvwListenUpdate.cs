using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The changes RetourePositionMapper.UpdateListeRvwp applies to several positions; a null value keeps the stored one.
    /// </summary>
    public class RvwListenUpdate
    {
        public int? KeyWo { get; set; }
        public DateTime? Erledigungsdatum { get; set; }
        public int? Erledigung { get; set; }
        public decimal? Versandkosten { get; set; }
        public DateTime? Wareneingangsdatum { get; set; }
        public string Lieferscheinnr { get; set; }
        public string Rechnungsnr { get; set; }
        public int? KeyGrund { get; set; }
        public string Bemerkung { get; set; }
        public string KeyReva { get; set; }
        public bool Retoure { get; set; }
        public bool Reklamation { get; set; }
    }
}
