/*
 * Loads order assortment rows for a set of order numbers, summing quantities per position and, for
 * grouping per order and branch, restricting them to one branch. HoleAlleFuerParameter validates
 * and stores its input in fields, builds the filter and SQL, then reads rows. Each row is mapped
 * by ErzeugeDatenObjektAus, which uses four per-table mappers and then computes prices and
 * quantity. The order parameter, branch key and SQL are kept in instance fields, so each call
 * overwrites the state of the previous one and the steps must run in the order shown.
 */
using ElvoNex.Implementationen.Buchungen;
using GlobaleDefinitionen;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;

namespace ElvoNex.Datenzugriff
{   public class BestellSortimenteMapper : DatenMapper<BestellSortimente>, IBestellSortimenteMapper
    {   private readonly IBpagMapper _BpagMapper;
        private readonly IBparMapper _BparMapper;
        private readonly IFiliMapper _FiliMapper;
        private readonly IGrpsMapper _GrpsMapper;

        #region Felder

        /// <summary>
        /// Set only by _PruefeParameter; _ErstelleFilter and _ErstelleSqlStat read it, so they must
        /// run after validation.
        /// </summary>
        private BestellParameter _BestellParameter;
        /// <summary>
        /// Branch key passed by the caller: it is the filter value for per-branch grouping and is
        /// copied into every created object, not read from the row.
        /// </summary>
        protected int _KeyFili;
        /// <summary>
        /// First holds the template with its placeholders filled, then is overwritten with the
        /// version that includes the filter clause.
        /// </summary>
        protected string _SqlAlleFuerParameter;

        #endregion

        /// <summary>
        /// Wires the concrete table mappers; the private factory methods cast to exactly these
        /// types.
        /// </summary>
        public BestellSortimenteMapper()
            : this(new BpagMapper(), new BparMapper(), new FiliMapper(), new GrpsMapper())
        {   
        }

        public BestellSortimenteMapper(IBpagMapper bpagMapper, IBparMapper bparMapper, IFiliMapper filiMapper, IGrpsMapper grpsMapper)
        {   _BpagMapper = bpagMapper;
            _BparMapper = bparMapper;
            _FiliMapper = filiMapper;
            _GrpsMapper = grpsMapper;

            // The sub-mappers get this mapper's own Abfragen, so all of them read through the same
            // query helper.
            _BpagMapper.Abfragen = Abfragen;
            _BparMapper.Abfragen = Abfragen;
            _FiliMapper.Abfragen = Abfragen;
            _GrpsMapper.Abfragen = Abfragen;
        }

        #region Public Methoden

        public ObservableCollection<BestellSortimente> HoleAlleFuerParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili)
        {   _PruefeParameter(serverParameter, bestellParameter, keyFili);
            _WandleFilter();

            var parameterliste = _ErstelleParameterliste();
            _ErstelleSqlStat();
            _SqlAlleFuerParameter = _ErgaenzeStatementUmFilter(_SqlAlleFuerParameter);
            var ergebnisliste = new ObservableCollection<BestellSortimente>();
            _FuelleListe(serverParameter, _SqlAlleFuerParameter, Abfragen.ErzeugeParameterAus(parameterliste), ergebnisliste);

            // Returns a fresh collection copied from the filled list.
            return new ObservableCollection<BestellSortimente>(ergebnisliste);
        }

        /// <summary>
        /// All four sub-objects are built from the same record, so the SELECT must supply the
        /// columns each sub-mapper expects.
        /// </summary>
        public override BestellSortimente ErzeugeDatenObjektAus(IDataRecord datensatz)
        {   var sort = new BestellSortimente
                    {   Bpar    = _ErzeugeBparObjektAus(datensatz),
                        Bpag    = _ErzeugeBpagObjektAus(datensatz),
                        Fili    = _ErzeugeFiliObjektAus(datensatz),
                        Grps    = _ErzeugeGrpsObjektAus(datensatz),
                        KeyFili = _KeyFili,
                        Ean     = _ErmittleWert<string>(datensatz, "aean_ean13")
                    };

            _SetzePreiseUndMenge(sort);
            return sort;
        }

        #endregion

        /// <summary>
        /// With a rate of 0, EkNetto and EkBrutto stay unset. With a rate of 1, the price is
        /// multiplied by the quantity unrounded. Otherwise the converted unit price is rounded to 2
        /// decimals before multiplying: ek 10.005, rate 1.1, quantity 3 gives 11.0055, then 11.01,
        /// then 33.03.
        /// </summary>
        private void _SetzePreiseUndMenge(BestellSortimente sort)
        {   if (sort.Bpar.bpar_kurs != 0)
                if (sort.Bpar.bpar_kurs != 1)
                {   sort.EkNetto = Math.Round((sort.Bpag.bpag_ek * sort.Bpar.bpar_kurs), 2) * sort.Bpag.bpag_menge;
                    sort.EkBrutto = Math.Round((sort.Bpag.bpag_ek_brutto * sort.Bpar.bpar_kurs), 2) * sort.Bpag.bpag_menge;
                }
                else
                {   sort.EkNetto = sort.Bpag.bpag_ek * sort.Bpag.bpag_menge;
                    sort.EkBrutto = sort.Bpag.bpag_ek_brutto * sort.Bpag.bpag_menge;
                }

            // The quantity is set for every rate, including 0.
            sort.Menge = sort.Bpag.bpag_menge;
        }

        /// <summary>
        /// Throws ArgumentNullException for a null order parameter and ArgumentException for a null
        /// or empty order number list. The fields are assigned only when all checks pass.
        /// </summary>
        private void _PruefeParameter(ServerParameter serverParameter, BestellParameter bestellParameter, int keyFili)
        {   _PruefeServerParameter(serverParameter);

            if (bestellParameter == null)
                throw new ArgumentNullException("bestellParameter");

            if (bestellParameter.BestellNr == null || !bestellParameter.BestellNr.Any())
                throw new ArgumentException("Keine Bestellnummern.");

            _BestellParameter = bestellParameter;
            _KeyFili = keyFili;
        }

        /// <summary>
        /// For any grouping other than JeBestellung, branch columns and a join on fili are
        /// inserted. Because &lt;&lt;FiliFelder&gt;&gt; appears in SELECT, GROUP BY and ORDER BY,
        /// rows are then grouped and sorted per branch first. With JeBestellung both placeholders
        /// become empty and quantities from all branches are summed per position.
        /// </summary>
        private void _ErstelleSqlStat()
        {   string filiFelder = string.Empty;
            string joinFili = string.Empty;
            var sb = new StringBuilder(_SqlSelectAlle);

            if (_BestellParameter.Gruppierung != BestellBriefGruppierung.JeBestellung)
            {   filiFelder = "bpag_key_fili, fili_key_fili, fili_fili, fili_kurz, ";
                joinFili =
@"
  JOIN dbo.fili 
    ON fili_mandant = bpag_mandant
   AND fili_key_fili = bpag_key_fili
";
            }

            // StringBuilder.Replace replaces every occurrence, which fills all three places that
            // use <<FiliFelder>>.
            sb.Replace("<<FiliFelder>>", filiFelder);
            sb.Replace("<<JoinFili>>", joinFili);
            _SqlAlleFuerParameter = sb.ToString();
        }

        /// <summary>
        /// A new FilterWandler is created on each call, so criteria and parameters from an earlier
        /// call are not carried over.
        /// </summary>
        private void _WandleFilter()
        {   _FilterWandler = new FilterWandler();
            _FilterWandler.Wandle(_ErstelleFilter());
            _FilterWandler.Parameterliste.Add("@Mandant", _ServerParameter.Mandant);
        }

        /// <summary>
        /// Order numbers are always filtered with IN. The branch condition is added only for
        /// JeBestellungUndFiliale, so other per-branch groupings join fili but return all branches.
        /// </summary>
        private IList<Filterkriterium> _ErstelleFilter()
        {   var filterkriterien = new List<Filterkriterium>
                {   new Filterkriterium
                    {   Tabellenfeld = "bpag_bestnr",
                        Filtertyp    = 0,
                        Operator     = Operator.SelectIn,
                        Wert         = _BestellParameter.BestellNrListeAlsString
                    }
                };

            if (_BestellParameter.Gruppierung == BestellBriefGruppierung.JeBestellungUndFiliale)
                filterkriterien.Add(new Filterkriterium
                                        {   Tabellenfeld = "bpag_key_fili",
                                            Filtertyp    = 0,
                                            Operator     = Operator.Gleich,
                                            Wert         = _KeyFili
                                        });

            return filterkriterien;
        }

        #region Generierte Statements

        /// <summary>
        /// Sums bpag_menge per position and keeps only rows with a positive quantity. The LEFT JOIN
        /// on aean keeps positions without an EAN, which ISNULL turns into an empty string.
        /// &lt;&lt;PlatzhalterWhere&gt;&gt; is left for the filter clause.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {   _SqlSelectAlle =
@"
SELECT <<FiliFelder>> bpag_bestnr, bpag_lfd_nr, bpag_pos_ref, bpag_ek, bpag_ek_brutto, bpag_ek_kosten, bpar_waer, bpar_kurs, grps_groesse, sum(bpag_menge) AS bpag_menge, grps_druck, bpar_key_agru, bpag_key_agru, bpar_key_aaus, bpag_key_aaus, grps_pos_ref, ISNULL(aean_ean13, '') AS aean_ean13
  FROM dbo.bpag
  JOIN dbo.bpar
    ON bpar_mandant  = bpag_mandant
   AND bpar_bestnr   = bpag_bestnr
   AND bpar_key_agru = bpag_key_agru
   AND bpar_key_aaus = bpag_key_aaus
   AND bpar_lfd_nr   = bpag_lfd_nr
  JOIN dbo.agru
    ON agru_mandant  = bpag_mandant
   AND agru_key_agru = bpar_key_agru
  JOIN dbo.grps
    ON grps_mandant  = bpag_mandant
   AND grps_gg       = agru_gg
   AND grps_pos_ref  = bpag_Pos_Ref
  LEFT JOIN dbo.aean
    ON aean_mandant  = bpag_mandant
   AND aean_key_agru = bpag_key_agru
   AND aean_key_aaus = bpag_key_aaus
   AND aean_pos_ref  = bpag_pos_ref
   AND aean_key_lief IS NOT NULL
 <<JoinFili>>
 WHERE bpag_menge > 0  			 							
  <<PlatzhalterWhere>>
GROUP BY <<FiliFelder>> bpag_bestnr, bpag_lfd_nr, bpag_pos_ref, bpag_ek, bpag_ek_brutto, bpag_ek_kosten, bpar_waer, bpar_kurs, grps_groesse, grps_druck, bpar_key_agru, bpag_key_agru, bpar_key_aaus, bpag_key_aaus, grps_pos_ref, aean_ean13
 ORDER BY <<FiliFelder>> bpag_bestnr, bpag_lfd_nr, bpag_pos_ref
";
        }

        #endregion

        #region Datenobjekte anlegen

        /// <summary>
        /// The cast requires the injected mapper to be a BpagMapper; any other implementation
        /// throws InvalidCastException here. The same holds for the other three factory methods.
        /// </summary>
        private Bpag _ErzeugeBpagObjektAus(IDataRecord datensatz)
        {   return ((BpagMapper)_BpagMapper).ErzeugeDatenObjektAus(datensatz);
        }

        private Bpar _ErzeugeBparObjektAus(IDataRecord datensatz)
        {   return ((BparMapper)_BparMapper).ErzeugeDatenObjektAus(datensatz);
        }

        private Fili _ErzeugeFiliObjektAus(IDataRecord datensatz)
        {   return ((FiliMapper)_FiliMapper).ErzeugeDatenObjektAus(datensatz);
        }

        private Grps _ErzeugeGrpsObjektAus(IDataRecord datensatz)
        {   return ((GrpsMapper)_GrpsMapper).ErzeugeDatenObjektAus(datensatz);
        }

        #endregion
    }
}
