/*
 * Sets the distribution key wpag_key_vert for wpag rows of one client in batches of Block keys,
 * changing only rows whose wpag_verteilt is 0. Initialisiere must supply the query executor before
 * AktualisiereBlockweise is called. Each batch gets its own UPDATE with an OR chain of numbered
 * key parameters, and every batch's result is collected into one FehlerObjekt.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Datenzugriff
{
	public class WpagVerteilschluesselAktualisierer : IWpagVerteilschluesselAktualisierer
	{
		private string _SqlAktualisiereVerteilung;
		/// <summary>
		/// Batch size, 50 by default. It must be positive, since zero or less never moves the loop
		/// past the first batch.
		/// </summary>
		private int _Block = 50;
		private FehlerObjekt _Fehler;
		private IAbfragenAusfuehrer _Abfrage;

		public int Block
		{
			get { return _Block; }
			set { _Block = value; }
		}

		public void Initialisiere(IAbfragenAusfuehrer abfrage)
		{
			_Abfrage = abfrage;
		}

		public FehlerObjekt AktualisiereBlockweise(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert)
		{
			_Fehler = new FehlerObjekt();

			_FuehreAktualisierungDurch(serverParameter, keyWpags, keyVert);

			return _Fehler;
		}

		private void _FuehreAktualisierungDurch(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert)
		{

			var i = 0;
			// keyWpags is counted and skipped anew on each pass. With 120 keys and Block 50, the
			// batches start at 0, 50 and 100 and hold 50, 50 and 20 keys.
			while (i < keyWpags.Count())
			{
				var temp = keyWpags.Skip(i).Take(_Block);
				_Fehler.AddRange(_Aktualisiere(serverParameter, temp, keyVert));

				i = i + _Block;
			}
		}

		private FehlerObjekt _Aktualisiere(ServerParameter serverParameter, IEnumerable<int> keyWpags, int keyVert)
		{
			var zaehler = 0;
			// The statement is rebuilt from scratch for each batch, and parameter numbering
			// restarts at 0.
			_SqlAktualisiereVerteilung =
@"
UPDATE dbo.wpag
   SET wpag_key_vert = @KeyVert
WHERE wpag_mandant = @Mandant
AND wpag_verteilt = 0
  AND (";

			if (keyWpags == null)
				return new FehlerObjekt();

			var datenParameterListe = new List<IDataParameter>
				{
					_Abfrage.ErzeugeParameter("@Mandant", serverParameter.Mandant),
					_Abfrage.ErzeugeParameter("@KeyVert", keyVert)
				};

			foreach (var keyWpag in keyWpags)
			{
				_ErzeugeWhereStatement(zaehler);
				_ErzeugeDatenParameter(zaehler, datenParameterListe, keyWpag);
				zaehler++;
			}

			// Drops the separator left after the last key and closes the bracket, so two keys give
			// AND ((wpag_key_wpag = @KeyWpag0) OR (wpag_key_wpag = @KeyWpag1)).
			_SchliesseDasWhereStatementAb();

			return _FuehreAbfrageDurch(
				 serverParameter, datenParameterListe);
		}

		private void _ErzeugeWhereStatement(int zaehler)
		{
			_SqlAktualisiereVerteilung += string.Format(@"(wpag_key_wpag = @KeyWpag{0})
	OR", zaehler);
		}

		private void _ErzeugeDatenParameter(int zaehler, List<IDataParameter> datenParameterListe, int keyWpag)
		{
			datenParameterListe.Add(_Abfrage.ErzeugeParameter(string.Format("@KeyWpag{0}", zaehler), keyWpag));
		}

		private void _SchliesseDasWhereStatementAb()
		{
			_SqlAktualisiereVerteilung = _SqlAktualisiereVerteilung.EntferneAmEnde(@"
	OR");
			_SqlAktualisiereVerteilung += ")";
		}

		private FehlerObjekt _FuehreAbfrageDurch(ServerParameter serverParameter, List<IDataParameter> datenParameterListe)
		{
			var result = _Abfrage.FuehreStatementAus(serverParameter, _SqlAktualisiereVerteilung, datenParameterListe.ToArray());

			// A batch whose update touched no rows yields an error naming the statement, and later
			// batches still run.
			if (result == 0)
				return new FehlerObjekt("Kein Update ausgefuehrt. Statement" + _SqlAktualisiereVerteilung);

			return new FehlerObjekt();
		}
	}
}
