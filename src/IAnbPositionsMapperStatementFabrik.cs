/*
 * Declares the statement source for the AnbPosition mapper: two lookups keyed by
 * AnbPositionsMapperStatementTyp, one of them with Disposaison, settable join and temp-table
 * fragments, and PasseStatementAn, which takes a statement and returns a string.
 */
namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Schnittstelle für die AnbPositionsMapperStatementFabrik.
    /// </summary>
    public interface IAnbPositionsMapperStatementFabrik
    {
        string HoleAnbPositionenStatementFuer(AnbPositionsMapperStatementTyp typ);

        string HoleAnbPositionenStatementMitDisposaisonFuer(AnbPositionsMapperStatementTyp typ);

	    string DadpWpagJoin { get; set; }
	    string DesAdvDadpWpagJoin { get; set; }
        string TempDadp { get; set; }
        string TempDadpJoin { get; set; }
		string TempAttrJoin { get; set; }
		string TempAttrJoinFuerAnzeige { get; set; }
	    string VedesLieferantenAnr { get; set; }

	    string PasseStatementAn(string statement);
    }
}
