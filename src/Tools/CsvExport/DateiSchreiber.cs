using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Appends lines to a file, creating it when it does not exist.
    /// </summary>
    public class DateiSchreiber
    {
        public void Schreibe(List<string> zeilen, string datei, Encoding encoding)
        {
            File.AppendAllLines(datei, zeilen, encoding);
        }
    }
}
