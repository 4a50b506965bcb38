namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Turns an element to export into the element a CSV line is made of.
    /// </summary>
    public interface ICsvWandler<TQuelle, TZiel>
    {
        TZiel Wandle(TQuelle quelle);
    }
}
