namespace GlobaleDefinitionen
{
    /// <summary>
    /// A column a user chose for a result list; ferg_listenreferenz names its list definition.
    /// </summary>
    public class Ferg
    {
        public short ferg_listenreferenz { get; set; }
    }
}
