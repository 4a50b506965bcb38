namespace GlobaleDefinitionen
{
    /// <summary>
    /// A column of a result list: the field it selects and the table that field comes from.
    /// </summary>
    public class ListenDefinition
    {
        public string Feldname { get; set; }
        public string Tabelle { get; set; }
    }
}
