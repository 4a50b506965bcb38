namespace GlobaleDefinitionen
{
    /// <summary>
    /// Matching state of an incoming invoice or of one of its positions (ivok_status, ivop_status).
    /// </summary>
    public enum Rechnungsstatus : byte
    {
        UnvollstaendigeWareneingaenge = 1
    }
}
