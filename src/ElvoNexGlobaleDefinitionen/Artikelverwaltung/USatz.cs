namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung
{
    /// <summary>
    /// A change record: the column, its new value and the text for the change memo.
    /// </summary>
    public class USatz
    {
        public string Feldname { get; set; }
        public object NeuerWert { get; set; }
        public string Inhalt { get; set; }

        /// <summary>
        /// True for a column of the article (all executions), false for one of the execution.
        /// </summary>
        public bool IstAgruFeld { get; set; }
    }
}
