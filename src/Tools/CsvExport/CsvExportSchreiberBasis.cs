using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ElvoNex.Tools.CsvExport
{
    /// <summary>
    /// Writes a CSV file line by line: each element is converted, made into a line and collected;
    /// the collected lines are appended to the file in blocks and at the end by
    /// SchreibeVorhandeneRestzeilen. BereiteCsvExportVor names the file and empties it.
    /// </summary>
    public class CsvExportSchreiberBasis<TQuelle, TZiel>
    {
        private const int _ZeilenJeBlock = 1000;

        private readonly ICsvWandler<TQuelle, TZiel> _ExportWandler;
        private readonly ICsvExportSatzErsteller<TZiel> _CsvExportSatzErsteller;
        private readonly List<string> _Zeilen = new List<string>();

        protected readonly DateiSchreiber _DateiSchreiber = new DateiSchreiber();
        protected string _TempExportdatei;

        public CsvExportSchreiberBasis(ICsvWandler<TQuelle, TZiel> exportWandler, ICsvExportSatzErsteller<TZiel> csvExportSatzErsteller)
        {
            _ExportWandler = exportWandler;
            _CsvExportSatzErsteller = csvExportSatzErsteller;
        }

        public void BereiteCsvExportVor(string datei)
        {
            _TempExportdatei = datei;
            _Zeilen.Clear();
            if (File.Exists(datei)) File.Delete(datei);
        }

        public void SchreibeCsvZeile(TQuelle export)
        {
            _Zeilen.Add(_CsvExportSatzErsteller.ErstelleZeileAus(_ExportWandler.Wandle(export)));
            if (_Zeilen.Count >= _ZeilenJeBlock) SchreibeVorhandeneRestzeilen();
        }

        public void SchreibeVorhandeneRestzeilen()
        {
            if (_Zeilen.Count == 0) return;
            _DateiSchreiber.Schreibe(_Zeilen, _TempExportdatei, Encoding.Default);
            _Zeilen.Clear();
        }
    }
}
