using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The filter of OrderMapper.HoleAlleFuerParameter.
    /// </summary>
    public class OrderFilterParameter
    {
        public int Status { get; set; }
        public DateTime? DatumAb { get; set; }
        public string LiefArtNr { get; set; }
    }
}
