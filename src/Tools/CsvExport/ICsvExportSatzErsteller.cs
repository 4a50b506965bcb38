namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Makes the CSV line of an element.
    /// </summary>
    public interface ICsvExportSatzErsteller<T>
    {
        string ErstelleZeileAus(T element);
    }
}
