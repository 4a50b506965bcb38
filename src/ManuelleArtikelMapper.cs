/*
 * Loads manually entered articles for export. Ermittle passes the Mandant value and the last
 * export date to a stored-procedure call and opens a reader for it. Each row goes to a converter
 * that groups rows into articles with their sizes. Any exception is logged at the highest severity
 * with the user id, and the result is then null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;
using GlobaleDefinitionen.WebService;

namespace ElvoNex.Datenzugriff
{
    public class ManuelleArtikelMapper : IManuelleArtikelMapper
    {
        private readonly IAbfragenAusfuehrer _Abfrage;
        private readonly IManuelleArtikelWandler _Wandler;

        private const string _SqlStatement =
            @"EXEC DBO.SWR_MANUELLEARTIKELFUEREXPORT @Mandant, @LetztesExportDatum";

        /// <summary>
        /// Wires the concrete executor and converter; the second constructor lets tests or callers
        /// supply both.
        /// </summary>
        public ManuelleArtikelMapper() :this(new AbfragenAusfuehrer(), new ManuelleArtikelWandler())
        {   
        }

        public ManuelleArtikelMapper(IAbfragenAusfuehrer abfrage, IManuelleArtikelWandler wandler)
        {
            _Abfrage = abfrage;
            _Wandler = wandler;
        }

        #region Methoden die die gleiche Schnittstelle von KatalogMapper implementieren
        public IList<ManuellerArtikel> Ermittle(ServerParameter serverParameter, DateTime? datumLetzteAusfuehrung)
        {
            return  _FuehreSqlStatementAus(serverParameter, _ErzeugeParameter(serverParameter, datumLetzteAusfuehrung), _SqlStatement);
        }
        #endregion

        #region Private Methoden

        private IDataParameter[] _ErzeugeParameter(ServerParameter parameter, DateTime? datumLetzteAusfuehrung)
        {
            return new[]
                   {
                       _Abfrage.ErzeugeParameter("@Mandant", parameter.Mandant), 
                       _Abfrage.ErzeugeParameter("@LetztesExportDatum", datumLetzteAusfuehrung)
                   };
        }

        /// <summary>
        /// Returns the converter's list on success and null after a logged failure, so callers must
        /// tell null apart from an empty list.
        /// </summary>
        protected virtual IList<ManuellerArtikel> _FuehreSqlStatementAus(ServerParameter serverParameter, IDataParameter[] parameters, string sqlSelect)
        {
            try
            {
                _FuelleListe(serverParameter, sqlSelect, parameters);

                return _Wandler.ManuelleArtikel;
            }
            catch (Exception e)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Sehr_Schwerwiegend, "Unbekannter Fehler:\r\n" + e.Message, serverParameter.UserId, "IPOS", null);
            }

            return null;
        }

        protected void _FuelleListe(ServerParameter serverParameter, string selectStatement, IDataParameter[] parameterliste)
        {
            var reader = _Abfrage.ErstelleReader(serverParameter, selectStatement, parameterliste,
                CommandType.Text);

            _LiesDatenInListeAus(reader);

            reader.Close();
        }

        /// <summary>
        /// Resets the converter before the first Read, then feeds every row in reader order; the
        /// converter's grouping depends on that order.
        /// </summary>
        protected virtual void _LiesDatenInListeAus(IDataReader reader)
        {
            _Initialisiere();

            while (reader.Read())
            {
                _Wandler.Verarbeite(reader);
            }
        }

        private void _Initialisiere()
        {
            // A new instance rather than a cleared one, so a list returned by an earlier call
            // keeps its contents.
            _Wandler.ManuelleArtikel = new List<ManuellerArtikel>();

            // Must come before any Verarbeite call, because it also hands the executor to both
            // creators.
            _Wandler.InitialisiereAbfragenAusfuehrer(_Abfrage);
        }
        #endregion
    }
}
