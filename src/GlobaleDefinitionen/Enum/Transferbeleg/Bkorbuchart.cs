namespace GlobaleDefinitionen.Enum.Transferbeleg
{
    /// <summary>
    /// Booking types of dbo.bkor (bkor_buchart) the transfers tell apart.
    /// </summary>
    public enum Bkorbuchart : byte
    {
        UmbestellungVerkauf = 30
    }
}
