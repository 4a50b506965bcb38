using System.ComponentModel;

namespace GlobaleDefinitionen.Enums
{
    /// <summary>
    /// Goods-receipt status of an order (bkop/bpar/bpag_statusWE); below Erledigt it is still open.
    /// </summary>
    public enum StatusTexte : byte
    {
        [Description("Erfasst")] Erfasst = 0,
        [Description("Bestellt")] Bestellt = 1,
        [Description("Bestätigt")] Bestaetigt = 2,
        [Description("Teilgeliefert")] Teilgeliefert = 3,
        [Description("Erledigt")] Erledigt = 4
    }
}
