namespace GlobaleDefinitionen
{
    /// <summary>
    /// A goods-receipt position with its sizes, to be matched with invoice positions; Filter is
    /// the key its rows are grouped by.
    /// </summary>
    public class InvWareneingang : InvPositionsBasis
    {
        public string Filter { get; set; }
        public int KeyFili { get; set; }
        public short AgruKeySaison { get; set; }
        public string AgruWarengrp { get; set; }
        public string WkopBeig { get; set; }
    }
}
