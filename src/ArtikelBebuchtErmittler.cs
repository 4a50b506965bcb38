/*
 * Asks the database whether an article, given by client, keyAgru and keyAaus, already has
 * bookings, using the scalar SQL function FRD_ErmittleObArtikelBebuchtWurde. GibtEsBuchungenFuer
 * stores its arguments in fields. The private steps then build three parameters from those fields,
 * run the statement and read back the single value. The steps pass data only through fields, so
 * they must run in this order, and calls on one instance must not overlap.
 */
using System;
using System.Data;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;
using ElvoNex.Backend.Basis;

namespace ElvoNex.Datenzugriff
{
	public class ArtikelBebuchtErmittler: IArtikelBebuchtErmittler
	{
		private readonly IAbfragenAusfuehrer _AbfragenAusfuehrer;

		// ReSharper disable file InconsistentNaming
		private const string _SqlStatement = @"SELECT dbo.FRD_ErmittleObArtikelBebuchtWurde (@viMandant, @viKeyAgru, @viKeyAaus)";
		private IDataParameter[] _Parameter;
		private ServerParameter _ServerParameter;
		private int _KeyAgru;
		private byte _KeyAaus;
		private object _AbfrageErgebnis;

		/// <summary>
		/// Without an argument, the query executor comes from the backend factory.
		/// </summary>
		public ArtikelBebuchtErmittler()
			: this(DatenMapperFabrikBackendBasis.Erzeuge<IAbfragenAusfuehrer>()) { }

		public ArtikelBebuchtErmittler(IAbfragenAusfuehrer abfragenAusfuehrer)
		{
			_AbfragenAusfuehrer = abfragenAusfuehrer;
		}

		public bool GibtEsBuchungenFuer(ServerParameter serverParameter, int keyAgru, byte keyAaus)
		{
			_PruefeParameter(serverParameter, keyAgru, keyAaus);
			return _ErmittleObDerArtikelBereitsBebuchtWurde();
		}

		private bool _ErmittleObDerArtikelBereitsBebuchtWurde()
		{
			_ErzeugeDieParameterFuerDieAbfrage();
			_FuehreDieAbfrageDurch();

			return _WerteDasAbfrageErgebnisAus();
		}

		private void _PruefeParameter(ServerParameter serverParameter, int keyAgru, byte keyAaus)
		{
			if (serverParameter == null)
				throw new ArgumentNullException("serverParameter");

			_ServerParameter = serverParameter;
			_KeyAgru = keyAgru;
			_KeyAaus = keyAaus;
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
			// Gives true only when the returned object is a boxed bool holding true; null, DBNull
			// or a value of any other type all give false.
			return _AbfrageErgebnis is bool && (bool)_AbfrageErgebnis;
		}
	}
}
