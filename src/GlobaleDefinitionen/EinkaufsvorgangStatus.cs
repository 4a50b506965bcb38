namespace GlobaleDefinitionen
{
    /// <summary>
    /// The state of a supplier order up to the goods receipt (bkop_statusWE).
    /// </summary>
    public enum EinkaufsvorgangStatus
    {
        Neu = 0,
        Druckfreigegeben = 1
    }
}
