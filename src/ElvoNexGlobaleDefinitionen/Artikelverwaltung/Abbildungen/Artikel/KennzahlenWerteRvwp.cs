namespace ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen.Artikel
{
    /// <summary>
    /// Key figures of an article variant from its return positions.
    /// </summary>
    public class KennzahlenWerteRvwp
    {
        public int Retourenmenge { get; set; }
    }
}
