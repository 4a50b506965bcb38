namespace GlobaleDefinitionen
{
    /// <summary>
    /// The key figures read from the stock bookings (bkor).
    /// </summary>
    public enum BkorWerte
    {
        Umsatz,
        UmsatzImLetztenJahr,
        Bestand,
        BestandWertEkLetztesJahr,
        BestandWertEkVorDemLetztenJahr,
        LetzterVerkauf,
        InventurDifferenz,
        Retourenquote
    }
}
