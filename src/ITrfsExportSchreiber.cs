using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {

    /// <summary>
    /// Call BereiteCsvExportVor first, because it sets the target file for the other writes.
    /// </summary>
    public interface ITrfsExportSchreiber {

        /// <summary>
        /// Schreibt den Header in die angegebene Datei.
        /// </summary>
        void SchreibeDateikopf();

        void BereiteCsvExportVor(string datei);

        /// <summary>
        /// Writes any lines that are still pending.
        /// </summary>
        void SchreibeVorhandeneRestzeilen();

        void SchreibeCsvZeile(TrfsPosition export);
    }
}
