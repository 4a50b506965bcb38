/*
 * Bare IAbbildung element that carries only its status. Inside this namespace the global:: prefix
 * is needed to reach the outer GlobaleDefinitionen namespace.
 */
namespace ElvoNex.GlobaleDefinitionen
{
    public class AvwArtikel : global::GlobaleDefinitionen.IAbbildung
    {
        public global::GlobaleDefinitionen.ElementStatus Status { get; set; }
    }
}
