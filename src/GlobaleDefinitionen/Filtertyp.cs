namespace GlobaleDefinitionen
{
    /// <summary>
    /// Kind of a Filterkriterium. FilterWandler joins a criterion of type OderBedingungFilter to
    /// the one before it with OR, and the members of a group of type Oder with OR; every other
    /// type is joined with AND.
    /// </summary>
    public enum Filtertyp
    {
        ANZEIGEN = 0,
        Equal,
        Exakt,
        FilterZuordnung,
        Gleich,
        Integer16,
        Liste,
        Oder,
        OderBedingungFilter,
        Sonstige,
        String,
        UndBedingungFilter
    }
}
