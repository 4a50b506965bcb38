/*
 * Registers no generated SQL for InbPosition; key checks, reading a record, and building delete or
 * save parameters all throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff {
    public class InbPositionMapper : DatenMapper<InbPosition>, IInbPositionMapper {

        #region implementation of abstract members of Basemapper

        /// <summary>
        /// Left empty, so the base mapper has no generated statements for this type.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements() { }

        protected override void _PruefeSchluesselFelder(InbPosition element) { throw new NotSupportedException(); }

        public override InbPosition ErzeugeDatenObjektAus(IDataRecord datensatz) { throw new NotSupportedException(); }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(InbPosition element) { throw new NotSupportedException(); }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(InbPosition element) { throw new NotSupportedException(); }

        #endregion
    }
}
