using System.Collections.Generic;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Schnittstelle für den AenderungsStringErsteller. Mit diesem Objekt werden die SQL Statements für das 
    /// Update erstellt und Parameter-Dictionaries hinterlegt.
    /// </summary>
    public interface IAenderungsStringErsteller
    {
        string BkorMemo { get; set; }

        string StatementBkorUpdateFuerArtikel { get; set; }
        string StatementBkorUpdateFuerAusfuehrung { get; set; }
        string StatementBpagUpdate { get; set; }

        Dictionary<string, object> ParameterBkorUpdateFuerArtikel { get; set; }
        Dictionary<string, object> ParameterBkorUpdateFuerAusfuehrung { get; set; }
        Dictionary<string, object> ParameterBpagUpdate { get; set; }
	/// <summary>
	/// Fills the statement and parameter properties above, so those properties are only meaningful
	/// after this call.
	/// </summary>
	void ErstelleStatementsFuer(global::GlobaleDefinitionen.ServerParameter parameter, int keyAgru, byte keyAaus,
								IList<Aenderung> aenderungen, bool rueckwirkend);
    }
}
