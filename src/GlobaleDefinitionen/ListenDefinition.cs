namespace GlobaleDefinitionen
{
    /// <summary>
    /// A column of a configurable list.
    /// </summary>
    public class ListenDefinition
    {
        public string Feldname { get; set; }
    }
}
