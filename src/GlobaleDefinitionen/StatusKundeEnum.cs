namespace GlobaleDefinitionen
{
    /// <summary>
    /// Customer status of a return position (rvwp_status_kunde); the name is the key of its text.
    /// </summary>
    public enum StatusKundeEnum : byte
    {
        KundeOffen = 0,
        KundeInformiert = 1,
        KundeErledigt = 9
    }
}
