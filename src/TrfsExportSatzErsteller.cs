/*
 * Formats one TrfsPosition into a semicolon-separated CSV line of 15 fields through the formatting
 * helpers of CsvExportSatzErstellerBasis. The constructor sets the inherited number format to
 * comma decimals with dot grouping and builds the composite format string once. Field order must
 * match the header that TrfsExportSchreiber writes, and the status text is looked up through the
 * resource manager.
 */
using System;
using System.Globalization;
using ElvoNex.Resourcen;
using ElvoNex.Tools.CsvExport;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class TrfsExportSatzErsteller : CsvExportSatzErstellerBasis<TrfsPosition>
    {
        #region Konstanten

        private const string _Datumsformat = "dd.MM.yyyy";
        private const string _Uhrzeitsformat = "HH:mm:ss";

        #endregion Konstanten

        #region Felder

        /// <summary>
        /// Composite format "{0};{1};...;{14}" built once in the constructor.
        /// </summary>
        private readonly string _CsvFormat;
        private readonly IWinWaResourcenManager _WinWaResourcenManager;

        #endregion Felder

        #region Konstruktoren

        public TrfsExportSatzErsteller(IWinWaResourcenManager winWaResourcenManager)
        {
            this._WinWaResourcenManager = winWaResourcenManager;
            this._NumberFormat = new NumberFormatInfo();
            this._NumberFormat.NumberDecimalSeparator = ",";
            this._NumberFormat.NumberGroupSeparator = ".";

            this._CsvFormat = "";

            // The loop yields "{0};...;{14};" and the Trim below removes the trailing semicolon,
            // leaving exactly 15 placeholders.
            for (int i = 0; i < 15; i++)
            {
                this._CsvFormat += "{" + i + "};";
            }

            this._CsvFormat = this._CsvFormat.Trim(';');
        }

        /// <summary>
        /// Falls back to a new WinWaResourcenManager for status translation.
        /// </summary>
        public TrfsExportSatzErsteller()
            : this(new WinWaResourcenManager())
        {
        }

        #endregion Konstruktoren

        #region MethodenimplementierungMethodenimplementierung

        public override string ErstelleZeileAus(TrfsPosition exportCsv)
        {
            // A null input becomes a default position, so the line still has all 15 fields.
            if (exportCsv == null)
            {
                exportCsv = new TrfsPosition();
            }

            // Buchungsdatum fills two columns: the date in dd.MM.yyyy and the time in HH:mm:ss.
            string csvZeile = String.Format
                (this._CsvFormat,
                 this._FormatiereString(exportCsv.VonFiliale), //VonFiliale
                 this._FormatiereString(exportCsv.AnFiliale), //AnFiliale
                 this._FormatiereString(this._WinWaResourcenManager[exportCsv.StatusTransfer.ToString()]), //Status
                 this._FormatiereString(exportCsv.Artikelnummer),//Artikelnr
                 this._FormatiereString(exportCsv.Herstellerartikelnummer), //Herstellerartikelnummer
                 this._FormatiereString(exportCsv.Hersteller), //Hersteller
                 this._FormatiereIntAsString(exportCsv.Menge), //Menge
                 this._FormatiereIntAsString(exportCsv.Offen), //Offen
                 this._FormatiereDecimalAsString(exportCsv.VkAktWert), //VkAkt
                 this._FormatiereString(exportCsv.ArtikelLieferscheinnummer), //Belegnummer
                 this._FormatiereDateTimeAsString(exportCsv.Buchungsdatum, _Datumsformat), //Buchungsdatum
                 this._FormatiereDateTimeAsString(exportCsv.Buchungsdatum, _Uhrzeitsformat), //Uhrzeit
                 this._FormatiereIntAsString(exportCsv.Tage), //Tage
                 this._FormatiereString(exportCsv.Benutzer), //Benutzer
                 this._FormatiereString(exportCsv.Lagerplatz)   //Lagerplatz
                );
            return csvZeile;
        }

        #endregion MethodenimplementierungMethodenimplementierung
    }
}
