namespace GlobaleDefinitionen
{
    /// <summary>
    /// Supplier status of a return position (rvwp_status_lieferant); the name is the key of its text.
    /// </summary>
    public enum StatusLieferantEnum : byte
    {
        LieferantOffen = 0,
        RetoureVorbereitet = 3,
        LieferantErledigt = 9
    }
}
