/*
 * Plain value holder for one entry of BuchungsparameterWePreisAenderung.Positionen. Every field
 * starts at 0, so a price that is never set reads as 0 rather than being absent.
 */
namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Backend.Datenzugriff
{
    public class BuchungsparameterWePreisAenderungPosition
    {
        public int KeyFili { get; set; }
        public byte PosRef { get; set; }
        public decimal EkLief { get; set; }
        public decimal Kurs { get; set; }
        public decimal EkNetto { get; set; }
        public decimal EkBrutto { get; set; }
        public decimal EkKosten { get; set; }
        public decimal VkSollBrutto { get; set; }
        public int KeyWpag { get; set; }
    }
}
