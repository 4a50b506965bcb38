/*
 * Marks order lines as checked by setting bpag_geprueft to the current server time, one UPDATE
 * statement per block of Block positions. _Aktualisiere resets the shared SQL field, adds one
 * OR-joined key condition and five numbered parameters per position, closes the condition and runs
 * it through the query executor. Initialisiere must be called first, because every block uses the
 * executor. Errors are logged with the user id and rethrown.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
    public class AnbGeprueftStatusAktualisierer : IAnbGeprueftStatusAktualisierer
    {
        /// <summary>
        /// Positions per UPDATE statement. The loop in _FuehreAktualisierungDurch stops only once
        /// the offset reaches the count, so the value must be positive.
        /// </summary>
        int _Block = 50;

        /// <summary>
        /// Shared by the helper methods and rebuilt for each block, so they must run in this order:
        /// reset, add conditions, close, execute.
        /// </summary>
        string _SqlAktualisiereGeprueft;
        IAbfragenAusfuehrer _Abfrage;

        public int Block
        {
            get { return _Block; }
            set { _Block = value; }
        }

        public void Initialisiere(IAbfragenAusfuehrer abfrage)
        {
            _Abfrage = abfrage;
        }

        public void AktualisiereBlockweise(ServerParameter serverParameter, IList<BpagParameter> parameterListe)
        {
            try
            {
                _FuehreAktualisierungDurch(serverParameter, parameterListe);
            }
            catch (System.Exception e)
            {
                LogSchreiber.SchreibeException(e, serverParameter == null ? string.Empty : serverParameter.UserId, "IPOS");
                throw;
            }
        }

        void _FuehreAktualisierungDurch(ServerParameter serverParameter, IList<BpagParameter> parameterListe)
        {
            int n = 0;

            while (n < parameterListe.Count)
            {
                // Example: 120 positions with Block 50 give offsets 0, 50 and 100, so the blocks
                // hold 50, 50 and 20 positions. A block is never empty, so the OR group always has
                // a term.
                var blockParamter = parameterListe.Skip(n).Take(Block);
                _Aktualisiere(serverParameter, blockParamter);

                n += Block;
            }
        }

        void _Aktualisiere(ServerParameter serverParameter, IEnumerable<BpagParameter> parameterListe)
        {
            // Restarts at 0 for each block, so names such as @KeyFili0 repeat across statements
            // but are unique within one statement.
            int zaheler = 0;

            _SqlAktualisiereGeprueft = @"
UPDATE dbo.bpag
   SET bpag_geprueft = GETDATE()
WHERE bpag_mandant = @Mandant
  AND (";
            if (parameterListe == null)
            {
                return;
            }

            var datenParameterListe = new List<IDataParameter> { _Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant)};
            foreach (var bpagParameter in parameterListe)
            {
                _ErzeugeWhereStatement(zaheler);
                _ErzeugeDatenParameter(zaheler, datenParameterListe, bpagParameter);
                zaheler++;
            }

            _SchliesseDasWhereStatementAb();
            _FuehreAbfrageDurch(serverParameter, datenParameterListe);
        }

        void _ErzeugeWhereStatement(int zaehler)
        {
            // Two positions produce "(… = @KeyFili0 …)\r\n\tOR(… = @KeyFili1 …)\r\n\tOR". The
            // separator after the last term is handled when the group is closed.
            _SqlAktualisiereGeprueft += string.Format("(bpag_key_fili = @KeyFili{0} AND bpag_lfd_nr = @LfdNr{0} AND bpag_key_aaus = @KeyAaus{0} AND bpag_key_agru = @KeyAgru{0} AND bpag_bestnr = @BestNr{0})\r\n\tOR", zaehler);
        }

        void _ErzeugeDatenParameter(int zaehler, List<IDataParameter> datenParameterListe, BpagParameter bpagParameter)
        {
            datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@KeyFili{0}", zaehler), bpagParameter.KeyFili));
            datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@LfdNr{0}", zaehler), bpagParameter.LfdNr));
            datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@KeyAaus{0}", zaehler), bpagParameter.KeyAaus));
            datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@KeyAgru{0}", zaehler), bpagParameter.KeyAgru));
            datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@BestNr{0}", zaehler), bpagParameter.BestNr));
        }

        void _SchliesseDasWhereStatementAb()
        {
            // The separator left after the last condition is passed to EntferneAmEnde before ")"
            // closes the group opened in the statement header.
            _SqlAktualisiereGeprueft = _SqlAktualisiereGeprueft.EntferneAmEnde("\r\n\tOR");
            _SqlAktualisiereGeprueft += ")";
        }

        void _FuehreAbfrageDurch(ServerParameter serverParameter, List<IDataParameter> datenParameterListe)
        {
            _Abfrage.FuehreStatementAus(serverParameter, _SqlAktualisiereGeprueft, datenParameterListe.ToArray(), CommandType.Text);
        }
    }
}
