/*
 * Binds BestellBrief to the generic data-mapper base without defining any SQL statements. Its
 * key-field check has an empty body, so every element passes it.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  public class BestellBriefMapper : DatenMapper<BestellBrief>, IBestellBriefMapper
  {
    protected override void _PruefeSchluesselFelder(BestellBrief element)
    {
    }

    public override BestellBrief ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      throw new NotImplementedException();
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(BestellBrief element)
    {
      throw new NotImplementedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(BestellBrief element)
    {
      throw new NotImplementedException();
    }
  }
}
