/*
 * Loads the order lines for a set of order numbers and turns each result row into a BestellArtikel
 * with its order-parameter, article-group, article-variant and ART parts. HoleAlleFuerParameter
 * drives a fixed sequence: it validates and stores the parameters, builds the filter and its
 * parameters, assembles the SQL text in stages, then fills the result list. The assembly steps
 * share state through _SqlAlleFuerParameter, _BestellParameter and _KeyFili, so each step depends
 * on the ones before it. For every row, ErzeugeDatenObjektAus hands the same record to the
 * injected sub-mappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using ElvoNex.Implementationen.Buchungen;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Datenzugriff
{
  public class BestellArtikelMapper : DatenMapper<BestellArtikel>, IBestellArtikelMapper
  {
    /// <summary>
    /// Accepts one or more comma-separated column names made of word characters, dots and brackets,
    /// each optionally followed by ASC or DESC; "aaus_lianr DESC, bpar.bpar_bestnr" matches, while
    /// a value containing a semicolon or parenthesis fails and no ORDER BY is added.
    /// </summary>
    private static readonly Regex _ErlaubteSortierung = new Regex(@"^\s*[\w\.\[\]]+(\s+(ASC|DESC))?(\s*,\s*[\w\.\[\]]+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase);

    private readonly IBparMapper _BparMapper;
    private readonly IAgruMapper _AgruMapper;
    private readonly IAausMapper _AausMapper;

    private readonly IARTStatementErweiterer _ArtStatementErweiterer;

    private readonly IArtObjektErsteller _ArtObjektErsteller;

    private readonly ARTDefinitionen _ArtDefinitionen;

    private string _SqlZusatzFilialweise;

    /// <summary>
    /// Built fresh on each HoleAlleFuerParameter call and reassigned by every assembly step in
    /// turn.
    /// </summary>
    protected string _SqlAlleFuerParameter;

    private BestellParameter _BestellParameter;

    /// <summary>
    /// Copied into every BestellArtikel built from the query, since the rows themselves do not
    /// supply it.
    /// </summary>
    protected int _KeyFili;

    public BestellArtikelMapper()
      : this(new BparMapper(), new AgruMapper(), new AausMapper(), new ARTDefinitionen(), new ARTStatementErweiterer(), new ArtObjektErsteller())
    {
    }

    public BestellArtikelMapper(IBparMapper bparMapper, IAgruMapper agruMapper, IAausMapper aausMapper, ARTDefinitionen artDefinitionen, IARTStatementErweiterer artStatementErweiterer, IArtObjektErsteller artObjektErsteller)
    {
      _BparMapper = bparMapper;
      _AgruMapper = agruMapper;
      _AausMapper = aausMapper;

      // The sub-mappers are given this mapper's Abfragen so that all parts of a row are built with
      // one shared instance.
      _BparMapper.Abfragen = Abfragen;
      _AgruMapper.Abfragen = Abfragen;
      _AausMapper.Abfragen = Abfragen;

      _ArtDefinitionen = artDefinitionen;
      _ArtStatementErweiterer = artStatementErweiterer;

      _ArtObjektErsteller = artObjektErsteller;
    }

    public ObservableCollection<BestellArtikel> HoleAlleFuerParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili)
    {
      // Must run first: later steps read the _BestellParameter and _KeyFili it stores.
      _PruefeParameter(serverParameter, bestellParameter, keyFili);

      _WandleFilter();

      var parameterliste = _ErstelleParameterliste();

      _ErstelleSqlStatement();
      // The filter is merged only after the base statement, the branch clause and the ORDER BY are
      // in place.
      _SqlAlleFuerParameter = _ErgaenzeStatementUmFilter(_SqlAlleFuerParameter);

      _ErweitereSqlStatementFuerArtObjekt();

      var resultat = new ObservableCollection<BestellArtikel>();
      _FuelleListe(serverParameter, _SqlAlleFuerParameter, Abfragen.ErzeugeParameterAus(parameterliste), resultat);

      // Returns a new collection filled from the one that was populated.
      return new ObservableCollection<BestellArtikel>(resultat);
    }

    public override BestellArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      var bpar = _ErzeugeBparObjektAus(datensatz);
      var agru = _ErzeugeAgruObjektAus(datensatz);
      var aaus = _ErzeugeAausObjektAus(datensatz);

      // KeyFili comes from the current call rather than from the record, so every article in one
      // result carries the same branch key.
      return new BestellArtikel
      {
        Bpar = bpar,
        Agru = agru,
        Aaus = aaus,
        KeyFili = _KeyFili,
        LiefFarbe = _ErmittleWert<string>(datensatz, "attr_farb_bez"),
        LiefMatr = _ErmittleWert<string>(datensatz, "attr_matr_bez"),
        Saison = _ErmittleWert<string>(datensatz, "sais_bez"),
        Art = _ErstelleArtObjektAus(datensatz)
      };
    }

    private ART _ErstelleArtObjektAus(IDataRecord datensatz)
    {
      // The creator is re-initialised with the current Abfragen for each record before it builds
      // the ART object.
      _ArtObjektErsteller.Initialisiere(Abfragen);
      return _ArtObjektErsteller.ErstelleAus(datensatz);
    }

    private void _ErstelleSqlStatement()
    {
      _SqlAlleFuerParameter = _SqlSelectAlle;

      // The branch clause begins with AND, so it extends the WHERE condition that ends the base
      // statement; it is added only for branch grouping, matching the @KeyFili parameter in
      // _WandleFilter.
      if (_BestellParameter.Gruppierung == BestellBriefGruppierung.Filiale)
      {
        _SqlAlleFuerParameter += _SqlZusatzFilialweise;
      }

      // With IposSelviro set, the order is fixed to aaus_lianr and any requested sorting is
      // ignored.
      if (_ServerParameter.IposSelviro)
      {
        _SqlAlleFuerParameter += " ORDER BY aaus_lianr";
      }
      else
      {
        if (!string.IsNullOrWhiteSpace(_BestellParameter.Sortierung) && _ErlaubteSortierung.IsMatch(_BestellParameter.Sortierung))
        {
          _SqlAlleFuerParameter += " ORDER BY " + _BestellParameter.Sortierung;
        }
      }
    }

    private void _ErweitereSqlStatementFuerArtObjekt()
    {
      var alleAbkuerzungen = new List<string> { "bpar", "agru", "aaus", "sais", "farb", "matr", "attr" };

      // Keeps only those ART definitions whose field is not already selected by the base
      // statement, so no column is added twice.
      var felderAlle = _ArtDefinitionen.Where(_FeldnameIstNochNichtVorhanden).Select(x => x.Key).ToList();
      string resultat = _ArtStatementErweiterer.ErweitereStatement(_SqlAlleFuerParameter, new List<string>(), alleAbkuerzungen, felderAlle);

      // Renames every "data_" occurrence in the whole statement, not only in the added fields; for
      // example "data_menge" becomes "bpar_menge".
      _SqlAlleFuerParameter = resultat.Replace("data_", "bpar_");
    }

    private bool _FeldnameIstNochNichtVorhanden(KeyValuePair<string, ListenDefinition> x)
    {
      // The check ignores case: "AGRU_BEZ" counts as present. "sais_bez" must match exactly, so
      // "sais_bez2" is still added.
      var kleinerFeldname = x.Value.Feldname.ToLower();

      bool feldnameIstNichtVorhanden =
        !(kleinerFeldname.StartsWith("agru")
        || kleinerFeldname.StartsWith("aaus")
        || kleinerFeldname.StartsWith("bpar")
        || kleinerFeldname.Contains("attr_farb_bez")
        || kleinerFeldname.Contains("attr_matr_bez")
        || kleinerFeldname.Equals("sais_bez"));
      return feldnameIstNichtVorhanden;
    }

    protected override void _DefiniereGenerierteSqlStatements()
    {
      // The CASE expressions fall back to the master colour and material names when the attribute
      // name is NULL or blank. farb, matr and attr are outer-joined, so a missing row there does
      // not drop the article, but sais is an inner join. The <<...>> placeholders stay in the text
      // for the later assembly steps.
      _SqlSelectAlle = @"
SELECT bpar.*, agru.*, aaus.*
	,CASE WHEN attr_farb_bez IS NULL OR LEN(LTRIM(RTRIM(attr_farb_bez))) = 0 THEN farb_bez ELSE attr_farb_bez END AS attr_farb_bez
	,CASE WHEN attr_matr_bez IS NULL OR LEN(LTRIM(RTRIM(attr_matr_bez))) = 0 THEN matr_bez ELSE attr_matr_bez END AS attr_matr_bez
	,sais_bez 
    <<PlatzhalterFeldListe>>
  FROM dbo.bpar
  JOIN dbo.agru 
    ON agru_mandant = bpar_mandant
   AND agru_key_agru = bpar_key_agru
  JOIN dbo.aaus
    ON aaus_mandant = bpar_mandant
   AND aaus_key_agru = bpar_key_agru
   AND aaus_key_aaus = bpar_key_aaus
  JOIN dbo.sais
    ON sais_mandant = agru_mandant
   AND sais_key_saison = agru_key_saison
  LEFT OUTER JOIN dbo.farb
    ON farb_mandant = aaus_mandant
   AND farb_farbe = aaus_farbe
  LEFT OUTER JOIN dbo.matr
    ON matr_mandant = aaus_mandant
   AND matr_matr = aaus_matr
  LEFT OUTER JOIN dbo.attr
    ON attr_mandant = aaus_mandant
   AND attr_key_agru = aaus_key_agru
   AND attr_key_aaus = aaus_key_aaus
  <<PlatzhalterJoin>>
 WHERE bpar_mandant = @Mandant
  <<PlatzhalterWhere>>
";

      // Keeps only order lines that have a positive quantity for the requested branch.
      _SqlZusatzFilialweise = @"
   AND EXISTS (SELECT bpag_bestnr 
                 FROM dbo.bpag
                WHERE bpag_mandant = bpar_mandant
                  AND bpag_bestnr = bpar_bestnr 
                  AND bpag_lfd_nr = bpar_lfd_nr
                  AND bpag_key_fili = @KeyFili
                  AND bpag_menge > 0)
";
    }

    private void _WandleFilter()
    {
      _FilterWandler = new FilterWandler();
      _FilterWandler.Wandle(_ErstelleFilter());

      _FilterWandler.Parameterliste.Add("@Mandant", _ServerParameter.Mandant);
      // Keep this condition in step with _ErstelleSqlStatement: @KeyFili is added only when the
      // branch clause that uses it is part of the statement.
      if (_BestellParameter.Gruppierung == BestellBriefGruppierung.Filiale)
      {
        _FilterWandler.Parameterliste.Add("@KeyFili", _KeyFili);
      }
    }

    private IList<Filterkriterium> _ErstelleFilter()
    {
      var kriterien = new List<Filterkriterium>
      {
        new Filterkriterium
        {
          // Restricts the result to the requested order numbers through an IN filter built from
          // BestellNrListeAlsString.
          Tabellenfeld = "bpar_bestnr",
          Filtertyp = Filtertyp.Integer16,
          Operator = Operator.SelectIn,
          Wert = _BestellParameter.BestellNrListeAlsString
        }
      };

      return kriterien;
    }

    private void _PruefeParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili)
    {
      _PruefeServerParameter(serverParameter);

      if (bestellParameter == null)
      {
        throw new ArgumentNullException("bestellParameter");
      }

      // Both a null list and an empty list are rejected. keyFili is not checked, because it is
      // used only with branch grouping.
      if (bestellParameter.BestellNr == null || !bestellParameter.BestellNr.Any())
      {
        throw new ArgumentException("Keine Bestellnummern.");
      }

      _BestellParameter = bestellParameter;
      _KeyFili = keyFili;
    }

    protected override void _PruefeSchluesselFelder(BestellArtikel element)
    {
      throw new NotImplementedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(BestellArtikel element)
    {
      throw new NotImplementedException();
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(BestellArtikel element)
    {
      throw new NotImplementedException();
    }

    private Bpar _ErzeugeBparObjektAus(IDataRecord datensatz)
    {
      return _BparMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Agru _ErzeugeAgruObjektAus(IDataRecord datensatz)
    {
      return _AgruMapper.ErzeugeDatenObjektAus(datensatz);
    }

    private Aaus _ErzeugeAausObjektAus(IDataRecord datensatz)
    {
      return _AausMapper.ErzeugeDatenObjektAus(datensatz);
    }
  }
}
