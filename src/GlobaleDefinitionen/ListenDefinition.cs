namespace GlobaleDefinitionen
{
    /// <summary>
    /// A column a list can show: the field text of the SELECT and the table key of the join it
    /// needs; ImmerHinzufuegen columns are part of every statement.
    /// </summary>
    public class ListenDefinition
    {
        public string Feldname { get; set; }
        public string Tabelle { get; set; }
        public bool ImmerHinzufuegen { get; set; }
    }
}
