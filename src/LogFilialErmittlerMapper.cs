/*
 * Lists a mandant's branches as LogFiliale objects through one SELECT. The branch number is read
 * as a decimal. Key checks are empty, and the save and delete parameter lists are null.
 */
using System.Collections.Generic;
using System.Data;
using ElvoNex.GlobaleDefinitionen;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class LogFilialErmittlerMapper : DatenMapper<LogFiliale>, ILogFilialErmittlerMapper
    {
        private string _SqlSelectEpFilialen;

        public IList<LogFiliale> HoleFilialen(ServerParameter serverParameter)
        {
            return _HoleElementeFuer(serverParameter, _SqlSelectEpFilialen,_ErstelleParameter(serverParameter));
        }

        private IDataParameter[] _ErstelleParameter(ServerParameter serverParameter)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant)
                   };
        }

        public override LogFiliale ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Reads the key by column name and the number and name by the aliases in the SELECT.
            return new LogFiliale
                   {
                       KeyFili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                       FilialNummer = _ErmittleWert<decimal>(datensatz, "FilialNummer"),
                       FilialBezeichnung = _ErmittleWert<string>(datensatz, "FilialBezeichnung"),
                   };
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Keeps branches with fili_fili above 0 and both fili_deldat and fili_deleditor null,
            // ordered by branch number.
            _SqlSelectEpFilialen = @"SELECT fili_key_fili, fili_fili FilialNummer, fili_kurz FilialBezeichnung
  FROM dbo.fili
 WHERE fili_mandant = @Mandant
   AND fili_fili > 0
   AND fili_deldat IS NULL
   AND fili_deleditor IS NULL
 ORDER BY FilialNummer";
        }

        protected override void _PruefeSchluesselFelder(LogFiliale element)
        {
            
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(LogFiliale element)
        {
            return null;
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(LogFiliale element)
        {
            return null;
        }
    }
}
