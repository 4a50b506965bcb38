namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung
{
    /// <summary>
    /// One property change of an article with the change records for the tables it touches; a
    /// record that is null leaves its table alone.
    /// </summary>
    public class Aenderung
    {
        public USatz Bpag { get; set; }
        public USatz Bkor { get; set; }
        public USatz Artikel { get; set; }
        public USatz Attribut { get; set; }
    }
}
