/*
 * Reads branch records together with their address and bank details and builds a BestellFiliale
 * for each row. The SQL joins the three tables into one row. The same record is then passed to the
 * branch, address and bank sub-mappers, which all share this mapper's Abfragen.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  public class BestellFilialeMapper : DatenMapper<BestellFiliale>, IBestellFilialeMapper
  {
    private readonly IFiliMapper _FiliMapper;
    private readonly IAdreMapper _AdreMapper;
    private readonly IBankMapper _BankMapper;

    public BestellFilialeMapper()
      : this(new FiliMapper(), new AdreMapper(), new BankMapper())
    {
    }

    public BestellFilialeMapper(IFiliMapper filiMapper, IAdreMapper adreMapper, IBankMapper bankMapper)
    {
      _FiliMapper = filiMapper;
      _AdreMapper = adreMapper;
      _BankMapper = bankMapper;

      _FiliMapper.Abfragen = Abfragen;
      _AdreMapper.Abfragen = Abfragen;
      _BankMapper.Abfragen = Abfragen;
    }

    public override BestellFiliale ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      return new BestellFiliale
      {
        Fili = _ErzeugeFiliObjektAus(datensatz),
        Adre = _ErzeugeAdreObjektAus(datensatz),
        Bank = _ErzeugeBankObjektAus(datensatz)
      };
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
      // The address join prefers the type-3 address with ansart 2 and falls back to ansart 1 only
      // when no ansart 2 address exists. A branch with no matching address is left out, because
      // this is an inner join. The bank join is outer and skips rows with a deletion date, so a
      // branch without an active bank row is still returned.
      _SqlSelectAlle = @"
SELECT * 
  FROM dbo.fili
  JOIN dbo.adre
    ON adre_mandant = fili_mandant
   AND adre_key_adre = fili_key_fili
   AND adre_typ = 3
   AND adre_ansart = (CASE WHEN EXISTS (SELECT x.adre_mandant FROM adre x WHERE x.adre_mandant = fili_mandant AND x.adre_typ = 3 AND x.adre_key_adre = fili_key_fili AND x.adre_ansart = 2) THEN 2 ELSE 1 END) 
  LEFT OUTER JOIN dbo.bank
    ON bank_mandant = fili_mandant
   AND bank_key_bank = fili_key_fili
   AND bank_typ = 3
   AND bank_deldat IS NULL
 WHERE fili_mandant = @Mandant
";
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(BestellFiliale element)
    {
      throw new NotImplementedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(BestellFiliale element)
    {
      throw new NotImplementedException();
    }

    protected override void _PruefeSchluesselFelder(BestellFiliale element)
    {
      throw new NotImplementedException();
    }

    private Adre _ErzeugeAdreObjektAus(IDataRecord datensatz)
    {
      return _AdreMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Fili _ErzeugeFiliObjektAus(IDataRecord datensatz)
    {
      return _FiliMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Bank _ErzeugeBankObjektAus(IDataRecord datensatz)
    {
      return _BankMapper.ErzeugeDatenObjektAus(datensatz);
    }
  }
}
