namespace ElvoNex.GlobaleDefinitionen.Basis.Backend.Datenzugriff
{
    /// <summary>
    /// Finds the open order positions of an article; DatenMapperFabrik hands it out.
    /// </summary>
    public interface IOffeneArtikelAuftragsPositionErmittler
    {
    }
}
