using System.Linq;

namespace ElvoNex.GlobaleDefinitionen
{
    /// <summary>
    /// The in-house barcode of an article size: client (3 digits), article key (9 digits),
    /// variant key (3 digits) and size position (3 digits), 18 digits in all.
    /// </summary>
    public class IposBarcode
    {
        public const int Laenge = 18;

        public IposBarcode()
        {
        }

        /// <summary>
        /// Reads the parts of a barcode; IstGueltig tells whether it is an in-house barcode.
        /// </summary>
        public IposBarcode(string barcode)
        {
            string text = barcode == null ? null : barcode.Trim();
            if (text == null || text.Length != Laenge || !text.All(char.IsDigit)) return;
            int mandant = int.Parse(text.Substring(0, 3)), keyAaus = int.Parse(text.Substring(12, 3)), posRef = int.Parse(text.Substring(15, 3));
            if (mandant > byte.MaxValue || keyAaus > byte.MaxValue || posRef > byte.MaxValue) return;
            Mandant = (byte)mandant;
            KeyAgru = int.Parse(text.Substring(3, 9));
            KeyAaus = (byte)keyAaus;
            PosRef = (byte)posRef;
        }

        public byte Mandant { get; set; }
        public int KeyAgru { get; set; }
        public byte KeyAaus { get; set; }
        public byte PosRef { get; set; }

        public bool IstGueltig()
        {
            return Mandant > 0 && KeyAgru > 0 && KeyAaus > 0;
        }

        public string ErstelleBarcode()
        {
            return Mandant.ToString("000") + KeyAgru.ToString("000000000") + KeyAaus.ToString("000") + PosRef.ToString("000");
        }
    }
}
