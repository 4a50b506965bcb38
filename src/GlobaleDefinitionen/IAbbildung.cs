namespace GlobaleDefinitionen
{
    /// <summary>
    /// A data object that a DatenMapper reads and writes.
    /// </summary>
    public interface IAbbildung
    {
        ElementStatus Status { get; set; }
    }
}
