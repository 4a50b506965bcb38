/*
 * Writes the CSV header for transfer position exports on top of CsvExportSchreiberBasis. The
 * default constructor wires the pass-through converter and the 15-field line builder; the second
 * constructor lets other implementations be supplied. SchreibeDateikopf writes a single header
 * line of 15 resource labels to the base class's temporary export file with Encoding.Default. The
 * label order must stay aligned with the field order in TrfsExportSatzErsteller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GlobaleDefinitionen;
using ElvoNex.Resourcen;
using ElvoNex.Tools.CsvExport;

namespace ElvoNex.Datenzugriff
{
    public class TrfsExportSchreiber
        : CsvExportSchreiberBasis<TrfsPosition, TrfsPosition>,
        ITrfsExportSchreiber
    {
        #region Konstruktoren

        public TrfsExportSchreiber()
            : this(new TrfsExportCsvWandler(), new TrfsExportSatzErsteller())
        { }

        public TrfsExportSchreiber
            (ICsvWandler<TrfsPosition, TrfsPosition> exportWandler,
             ICsvExportSatzErsteller<TrfsPosition> csvExportSatzErsteller)
            : base(exportWandler, csvExportSatzErsteller)
        {
        }

        #endregion Konstruktoren

        #region MethodenimplementierungMethodenimplementierung

        public void SchreibeDateikopf()
        {
            var kopfZeilen = this._ErstelleDateikopfFuer();
            // The header is written with Encoding.Default, the process default encoding rather
            // than a fixed one.
            this._DateiSchreiber.Schreibe(kopfZeilen, this._TempExportdatei, Encoding.Default);
        }

        private List<string> _ErstelleDateikopfFuer()
        {
            // Labels are resolved through StaticsResourcen at call time; order here defines the
            // column order.
            var kopfElemente = new List<string>
                                {
                                    StaticsResourcen.Resourcen["vonFiliale_groß"],
                                    StaticsResourcen.Resourcen["AnFiliale"],
                                    StaticsResourcen.Resourcen["Status"],
                                    StaticsResourcen.Resourcen["Artikelnr"],
                                    StaticsResourcen.Resourcen["Herstellerartikelnummer"],
                                    StaticsResourcen.Resourcen["Hersteller"],
                                    StaticsResourcen.Resourcen["Menge"],
                                    StaticsResourcen.Resourcen["Offen"],
                                    StaticsResourcen.Resourcen["VkAkt"],
                                    StaticsResourcen.Resourcen["Belegnummer"],
                                    StaticsResourcen.Resourcen["Buchungsdatum"],
                                    StaticsResourcen.Resourcen["Uhrzeit"],
                                    StaticsResourcen.Resourcen["Tage"],
                                    StaticsResourcen.Resourcen["Benutzer"],
                                    StaticsResourcen.Resourcen["Lagerplatz"]
                                };
            // Every label is wrapped in double quotes and joined with ";", giving "a";"b";...;
            // labels are not escaped, so a quote inside one is written as is.
            var zeilen = new List<string>
                        {
                            "\"" + String.Join("\";\"", kopfElemente) + "\""
                        };
            return zeilen;
        }

        #endregion MethodenimplementierungMethodenimplementierung
    }
}
