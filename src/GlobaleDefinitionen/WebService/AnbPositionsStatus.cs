namespace GlobaleDefinitionen.WebService
{
    /// <summary>
    /// Status of a dispatch-advice line (dadp_status); above EinlagerungDurchgefuehrt it is done.
    /// </summary>
    public enum AnbPositionsStatus : byte
    {
        EinlagerungDurchgefuehrt = 6
    }
}
