/*
 * Maps rows of dbo.bpar to Bpar objects. The select-all statement is limited to one client, and
 * each record read becomes an object whose Status is Geladen.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Reads the article lines of supplier orders, dbo.bpar.
    /// </summary>
    public class BparMapper : DatenMapper<Bpar>, IBparMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only rows whose bpar_mandant equals @Mandant are read, and without ORDER BY the row
            // order is up to the database.
            _SqlSelectAlle = "SELECT * FROM dbo.bpar WHERE bpar_mandant = @Mandant";
        }

        /// <summary>
        /// Column names must match the table exactly, and bpar_waer is read as a string and
        /// bpar_liefzeit as a DateTime.
        /// </summary>
        public override Bpar ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Bpar
            {
                bpar_mandant = _ErmittleWert<byte>(datensatz, "bpar_mandant"),
                bpar_bestnr = _ErmittleWert<int>(datensatz, "bpar_bestnr"),
                bpar_key_agru = _ErmittleWert<int>(datensatz, "bpar_key_agru"),
                bpar_key_aaus = _ErmittleWert<byte>(datensatz, "bpar_key_aaus"),
                bpar_lfd_nr = _ErmittleWert<short>(datensatz, "bpar_lfd_nr"),
                bpar_waer = _ErmittleWert<string>(datensatz, "bpar_waer"),
                bpar_kurs = _ErmittleWert<decimal>(datensatz, "bpar_kurs"),
                bpar_liefzeit = _ErmittleWert<DateTime>(datensatz, "bpar_liefzeit"),
                Status = ElementStatus.Geladen
            };
        }
    }
}
