/*
 * Asks the database, using the scalar SQL function FRD_ErmittleObArtikelBestandsbuchungenHat,
 * whether an article given by client, keyAgru and keyAaus has stock bookings.
 * GibtEsBestandbuchungenFuer rejects a null ServerParameter and stores its arguments in fields.
 * The private steps then build three parameters from those fields, run the statement and turn the
 * single returned value into a bool. They depend on that order, and each call overwrites the
 * fields, so calls on one instance must not overlap.
 */
using System;
using System.Data;
using ElvoNex.Backend.Basis;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
	public class ArtikelBestandsbuchungenErmittler : IArtikelBestandsbuchungenErmittler
	{
		private readonly IAbfragenAusfuehrer _AbfragenAusfuehrer;

		// ReSharper disable once InconsistentNaming
		private const string _SqlStatement = @"SELECT dbo.FRD_ErmittleObArtikelBestandsbuchungenHat (@viMandant, @viKeyAgru, @viKeyAaus)";
		private IDataParameter[] _Parameter;
		private ServerParameter _ServerParameter;
		private int _KeyAgru;
		private byte _KeyAaus;
		private object _AbfrageErgebnis;

		/// <summary>
		/// The parameterless constructor creates its own AbfragenAusfuehrer rather than taking one
		/// from a factory.
		/// </summary>
		public ArtikelBestandsbuchungenErmittler()
			: this(new AbfragenAusfuehrer()) { }

		public ArtikelBestandsbuchungenErmittler(IAbfragenAusfuehrer abfragenAusfuehrer)
		{
			_AbfragenAusfuehrer = abfragenAusfuehrer;
		}

		/// <summary>
		/// Passes the database access on to the executor that runs every later query of this
		/// instance.
		/// </summary>
		public void Initialisiere(IDbZugriff dbZugriff)
		{
			_AbfragenAusfuehrer.Initialisiere(dbZugriff);
		}

		public bool GibtEsBestandbuchungenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus)
		{
			_PruefeParameter(serverParameter, keyAgru, keyAaus);
			return _ErmittleObDerArtikelBestandbuchungHat();
		}

		private void _PruefeParameter(ServerParameter serverParameter, int keyAgru, byte keyAaus)
		{
			if (serverParameter == null)
				throw new ArgumentNullException("serverParameter");

			_ServerParameter = serverParameter;
			_KeyAgru = keyAgru;
			_KeyAaus = keyAaus;
		}

		private bool _ErmittleObDerArtikelBestandbuchungHat()
		{
			_ErzeugeDieParameterFuerDieAbfrage();
			_FuehreDieAbfrageDurch();

			return _WerteDasAbfrageErgebnisAus();
		}

		private void _ErzeugeDieParameterFuerDieAbfrage()
		{
			_Parameter = new IDataParameter[3];
			_Parameter[0] = _AbfragenAusfuehrer.ErzeugeParameter("@viMandant", _ServerParameter.Mandant);
			_Parameter[1] = _AbfragenAusfuehrer.ErzeugeParameter("@viKeyAgru", _KeyAgru);
			_Parameter[2] = _AbfragenAusfuehrer.ErzeugeParameter("@viKeyAaus", _KeyAaus);
		}

		private void _FuehreDieAbfrageDurch()
		{
			_AbfrageErgebnis = _AbfragenAusfuehrer.ErmittleWertAusStatement(_ServerParameter, _SqlStatement, _Parameter, CommandType.Text);
		}

		private bool _WerteDasAbfrageErgebnisAus()
		{
			// True only for a boxed bool holding true; null, DBNull or any other type gives false,
			// so a missing result reads as no stock bookings.
			return _AbfrageErgebnis is bool && (bool)_AbfrageErgebnis;
		}
	}
}
