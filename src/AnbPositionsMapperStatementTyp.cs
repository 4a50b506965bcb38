namespace ElvoNex.Datenzugriff
{
    /// <summary>
    /// Mit diesem Typ wird gesteuert, welches Statement zurückgegeben wird, wenn 
    /// AnbPositionsMapperStatementFabrik.HoleAnbPositionenStatementFuer() aufgerufen wird.
    /// </summary>
    public enum AnbPositionsMapperStatementTyp
    {
        /// <summary>
        /// The explicit 0 fixes the base value; the following members count up from it, so
        /// inserting a member in between shifts every later value.
        /// </summary>
        AlleAnbPositionenOhneArtikel = 0
       ,
        AlleAnbPositionenMitArtikel,
        AlleAnbPositionenOhneAuftrag,
        AlleAnbPositionenOhneArtikelFuerUpdate,
        AlleAnbPositionenOhneAuftragUpdateDesAdv,
    }
}
