using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen
{
    /// <summary>
    /// Element type of the AutoBridgeMapper, which works on the import tables brie and brik.
    /// </summary>
    public class AutoBridge : IAbbildung
    {
        public ElementStatus Status { get; set; }
    }
}
