namespace GlobaleDefinitionen
{
    /// <summary>
    /// State of a data object. IstNeu is the default of every new object: DatenMapper.Speichere
    /// inserts such an object and updates an object in any other state.
    /// </summary>
    public enum ElementStatus
    {
        IstNeu = 0,
        Bereitgestellt,
        Bestehend,
        ExistierendUnverändert,
        Geladen,
        Gespeichert,
        Gueltig,
        IstAktiv,
        NichtBearbeitet,
        Normal,
        Original,
        StatusUnbestimmt,
        Unveraendert,
        Vorhanden
    }
}
