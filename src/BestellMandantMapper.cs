/*
 * Reads the tenant's master rows and builds a BestellMandant from them. The SQL joins mans, mand
 * and the type-5, ansart-1 address of the tenant into one row. The same record is then passed to
 * the three sub-mappers, which all share this mapper's Abfragen.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  public class BestellMandantMapper : DatenMapper<BestellMandant>, IBestellMandantMapper
  {
    private readonly IMansMapper _MansMapper;
    private readonly IAdreMapper _AdreMapper;
    private readonly IMandMapper _MandMapper;

    public BestellMandantMapper()
      : this(new MansMapper(), new AdreMapper(), new MandMapper())
    {
    }

    public BestellMandantMapper(IMansMapper mansMapper, IAdreMapper adreMapper, IMandMapper mandMapper)
    {
      _MansMapper = mansMapper;
      _AdreMapper = adreMapper;
      _MandMapper = mandMapper;

      _MansMapper.Abfragen = Abfragen;
      _AdreMapper.Abfragen = Abfragen;
      _MandMapper.Abfragen = Abfragen;
    }

    public override BestellMandant ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      var resultat = new BestellMandant
      {
        Mans = _ErzeugeMansObjektAus(datensatz),
        Adre = _ErzeugeAdreObjektAus(datensatz),
        Mand = _ErzeugeMandObjektAus(datensatz)
      };

      return resultat;
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
      // All joins are inner, so no row is returned when the tenant has no mand row or no matching
      // address. SELECT * puts the columns of all three tables into one record for the
      // sub-mappers.
      _SqlSelectAlle = @"
SELECT * 
  FROM dbo.mans
  JOIN dbo.mand
    ON mand_mandant = mans_mandant
  JOIN dbo.adre 
    ON adre_mandant = mans_mandant
   AND adre_typ = 5
   AND adre_ansart = 1
   AND adre_key_adre = mans_key_mans
 WHERE mans_mandant = @Mandant
";
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(BestellMandant element)
    {
      throw new NotImplementedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(BestellMandant element)
    {
      throw new NotImplementedException();
    }

    protected override void _PruefeSchluesselFelder(BestellMandant element)
    {
      throw new NotImplementedException();
    }

    private Adre _ErzeugeAdreObjektAus(IDataRecord datensatz)
    {
      return _AdreMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Mans _ErzeugeMansObjektAus(IDataRecord datensatz)
    {
      return _MansMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Mand _ErzeugeMandObjektAus(IDataRecord datensatz)
    {
      return _MandMapper.ErzeugeDatenObjektAus(datensatz);
    }
  }
}
