using System;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// A position of an incoming invoice with its sizes.
    /// </summary>
    public class InvRechnungsposition : InvPositionsBasis
    {
        public DateTime Rechnungsdatum { get; set; }

        /// <summary>
        /// Whether a goods receipt is assigned to the position: a position without one has no
        /// receipt head (KeyWkop 0).
        /// </summary>
        public bool HatZugeodneteWareingaenge()
        {
            return KeyWkop != 0;
        }
    }
}
