/*
 * Mapper for MarktplatzPreiseAktion that defines no SQL and supports no key check, saving or
 * deleting: each of those overrides throws NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {
    /// <summary>
    /// Mapper für Datenzugriffe auf die Attribute von Objekten der Klasse <see cref="MarktplatzPreiseAktion"/>.
    /// </summary>
    public class MpaAktionMapper : DatenMapper <MarktplatzPreiseAktion>, IMpaAktionMapper {

        /// <summary>
        /// Reads no columns; each call returns a new default object, whatever the record holds.
        /// </summary>
        public override MarktplatzPreiseAktion ErzeugeDatenObjektAus(IDataRecord datensatz) {
            return new MarktplatzPreiseAktion();
        }

        /// <summary>
        /// Intentionally sets no statements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() {
        }

        #region Methoden der Elternklasse (abstract)

        protected override void _PruefeSchluesselFelder(MarktplatzPreiseAktion element) {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(MarktplatzPreiseAktion element) {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(MarktplatzPreiseAktion element) {
            throw new NotSupportedException();
        }

        #endregion
    }
}
