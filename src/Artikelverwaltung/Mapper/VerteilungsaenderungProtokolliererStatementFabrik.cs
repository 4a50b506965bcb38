/*
 * Builds SQL text that copies rows from dbo.bpag or dbo.wpag into dbo.vlog, recording each row's
 * current distribution key as the old value and @KeyVert as the new one, together with @Editor and
 * the server time. Each public method takes a fixed INSERT…SELECT prefix that ends in an open
 * parenthesis, appends a filter with indexed parameter names, then closes that parenthesis. The
 * caller must bind @Mandant, @KeyVert and @Editor, plus one indexed parameter set per list entry,
 * numbered from 0 in list order.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper
{
    public class VerteilungsaenderungProtokolliererStatementFabrik : IVerteilungsaenderungProtokolliererStatementFabrik
    {
        private string _SqlStatementFuerDispos;
        private string _SqlStatementFuerWareneingang;

        public VerteilungsaenderungProtokolliererStatementFabrik()
        {
            _DefiniereSqlStatements();
        }

        private void _DefiniereSqlStatements()
        {
            // The prefix ends in "AND (" so that the generated OR terms are grouped and the
            // mandant condition applies to every one of them.
            _SqlStatementFuerDispos =  @"
INSERT INTO dbo.vlog
           (vlog_mandant
           ,vlog_pos_ref
           ,vlog_key_fili
           ,vlog_bpag_bestnr
           ,vlog_bpag_lfd_nr
           ,vlog_bpag_key_aaus
           ,vlog_bpag_key_agru
           ,vlog_bpag_key_vert_alt
           ,vlog_bpag_key_vert_neu
           ,vlog_editor
           ,vlog_editdat)
SELECT bpag_mandant, bpag_pos_ref, bpag_key_fili, bpag_bestnr, bpag_lfd_nr, bpag_key_aaus, bpag_key_agru, bpag_key_vert, @KeyVert, @Editor, GETDATE()
FROM dbo.bpag
WHERE bpag_mandant = @Mandant AND (";

            // Only goods-receipt rows with wpag_verteilt = 0 are logged, and the prefix ends in
            // "IN (" so the key list follows directly.
            _SqlStatementFuerWareneingang = @"
INSERT INTO dbo.vlog
           (vlog_mandant
           ,vlog_pos_ref
           ,vlog_key_fili
           ,vlog_bpag_bestnr
           ,vlog_bpag_lfd_nr
		   ,vlog_key_wpag
           ,vlog_wpag_key_vert_alt
           ,vlog_wpag_key_vert_neu
           ,vlog_editor
           ,vlog_editdat)
SELECT wpag_mandant, wpag_pos_ref, wpag_key_fili, wpag_bestnr, wpag_lfd_nr, wpag_key_wpag, wpag_key_vert, @KeyVert, @Editor, GETDATE() 
FROM dbo.wpag
WHERE wpag_mandant = @Mandant AND wpag_verteilt = 0 AND wpag_key_wpag IN (";
        }

        public string ErstelleStatementFuerDispo(IList<BpagParameter> parameterListe)
        {
            string statement = _SqlStatementFuerDispos;

            statement += _ErzeugeWhereStatementFuerDispo(parameterListe);

            return _SchliesseDasWhereStatementAb(statement);
        }

        private string _ErzeugeWhereStatementFuerDispo(IList<BpagParameter> parameterListe)
        {
            string filter = string.Empty;

            for (int index = 0; index < parameterListe.Count; index++)
            {
                // Each entry matches one bpag row by five columns. For two entries the result is
                // "(…@BestNr0…@KeyAaus0)\r\n\tOR (…@BestNr1…@KeyAaus1)" after the trailing
                // separator is removed.
                filter += $"(bpag_bestnr = @BestNr{index} AND bpag_lfd_nr = @LfdNr{index} AND bpag_key_fili = @KeyFili{index} AND bpag_key_agru = @KeyAgru{index} AND bpag_key_aaus = @KeyAaus{index})\r\n\tOR ";
            }

            // An empty list adds no terms, so the statement ends in "AND ()".
            if (!string.IsNullOrEmpty(filter))
            {
                filter = filter.EntferneAmEnde("\r\n\tOR ");
            }

            return filter;
        }

        public string ErstelleStatementFuerWareneingang(IList<int> keyWareneingangsposition)
        {
            string statement = _SqlStatementFuerWareneingang;

            statement += _ErzeugeWhereStatementFuerWareneingang(keyWareneingangsposition);

            return _SchliesseDasWhereStatementAb(statement);
        }

        private string _ErzeugeWhereStatementFuerWareneingang(IList<int> keyWareneingangsposition)
        {
            string filter = string.Empty;

            for (int index = 0; index < keyWareneingangsposition.Count; index++)
            {
                // Three keys give "@KeyWpag0, @KeyWpag1, @KeyWpag2" once the last ", " is removed.
                // An empty list leaves "IN ()".
                filter += $"@KeyWpag{index}, ";
            }

            if (!string.IsNullOrEmpty(filter))
            {
                filter = filter.EntferneAmEnde(", ");
            }

            return filter;
        }

        /// <summary>
        /// Closes the parenthesis that both prefixes leave open.
        /// </summary>
        private string _SchliesseDasWhereStatementAb(string statement)
        {
            statement += ")";
            return statement;
        }
    }
}
