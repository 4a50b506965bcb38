/*
 * Builds one SQL batch and runs it to list stock rows at or below their minimum stock, then groups
 * the rows into NosmArtikel objects. The batch copies abes rows into #temp, fills NOSM settings
 * and derived columns there, and selects up to 10000 filtered rows. HoleArtikelAuswahl first picks
 * the list columns from ferg and converts the filters. It then replaces the placeholders in the
 * template and executes it. Rows that share the Mandant, agru, aaus and fili keys become one
 * article, with one Buchungsmenge per row. Saving and deleting throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff.Artikelverwaltung.Mapper.NOSM
{
    public class NosmArtikelauswahlMapper : DatenMapper<NosmArtikel>, INosmArtikelauswahlMapper
    {
        /// <summary>
        /// Sets NaechsterLiefertermin to the earliest bpag delivery date for the row's article and
        /// branch. Only positions with statusWE below 4, a quantity still outstanding (ordered
        /// minus received above 0) and a delivery date from today onward count. The CHAR(10) style
        /// 104 round trip strips the time of day. The column stays NULL when no position matches.
        /// </summary>
        private const String _SqlUpdateNaechsterLiefertermin = @"
UPDATE #temp SET NaechsterLiefertermin =
(SELECT TOP 1 MIN(CONVERT(DATE, CONVERT(CHAR(10), bpag_liefzeit, 104), 104))
   FROM dbo.bpag WITH (NOLOCK)
   JOIN dbo.bpar WITH (NOLOCK) ON bpar_bestnr = bpag_bestnr 
                              AND bpar_lfd_nr = bpag_lfd_nr 
                              AND bpar_mandant = bpag_mandant 
                              AND bpar_key_agru = bpag_key_agru 
                              AND bpar_key_aaus = bpag_key_aaus
   WHERE bpag_mandant  = @Mandant
     AND bpag_key_agru = abes_key_agru
     AND bpag_key_aaus = abes_key_aaus
     AND bpag_key_fili = abes_key_fili
	 AND bpag_statusWE < 4 
     AND bpag_menge - ISNULL(bpag_eing_menge, 0) > 0
	 AND bpag_liefzeit >= CONVERT(DATE, CONVERT(CHAR(10), GETDATE(), 104), 104))";

        /// <summary>
        /// Sets LetzterVerkauf to the latest bkor booking date with bestandsart 'B' and buchart 9
        /// or 16. The upper bound is midnight after today, so bookings made today still count.
        /// </summary>
        private const String _SqlUpdateLetzterVerkauf = @"
UPDATE #temp SET LetzterVerkauf =
(SELECT TOP 1 MAX(CONVERT(DATE, CONVERT(CHAR(10), bkor_budat, 104), 104))
 FROM dbo.bkor WITH (NOLOCK)
 WHERE bkor_mandant  = @Mandant
   AND bkor_key_agru = abes_key_agru
   AND bkor_key_aaus = abes_key_aaus
   AND bkor_key_fili = abes_key_fili
   AND bkor_bestandsart in ('B') 
   AND bkor_buchart IN (9, 16)
   AND bkor_budat < DATEADD(DAY, 1, CONVERT(DATE, CONVERT(CHAR(10), GETDATE(), 104), 104)))";

        /// <summary>
        /// Sums bkor_menge for the current year, negated and cast to INT. The range starts at day 0
        /// of the year (DATEADD on 0, which SQL Server reads as the base date). The end is
        /// month-start plus DAY(today) days, so on day 14 of month 3 the bound is day 15 of month 3
        /// and today is included. ISNULL makes the sum 0, not NULL, when no booking matches.
        /// </summary>
        private const String _SqlUpdateLetzterUmsatzAj = @"
DECLARE @VonDatumDesAktuellenJahres DATETIME
DECLARE @BisDatumDesAktuellenJahres DATETIME

SET @VonDatumDesAktuellenJahres = DATEADD(DAY,0, DATEADD(MONTH, 0, DATEADD(YEAR, YEAR(GETDATE()) - 1900, 0)))
SET @BisDatumDesAktuellenJahres = DATEADD(DAY, DAY(GETDATE()), DATEADD(MONTH, MONTH(GETDATE()) -1, DATEADD(YEAR, YEAR(GETDATE()) - 1900, 0)))

UPDATE #temp SET UmsatzAj = 
(SELECT CONVERT(INT, ISNULL(SUM(bkor_menge), 0) * -1)
FROM dbo.bkor WITH (NOLOCK) 
WHERE bkor_mandant = @Mandant
AND bkor_key_agru = #temp.abes_key_agru
AND bkor_key_aaus = #temp.abes_key_aaus
AND bkor_key_fili = #temp.abes_key_fili
AND bkor_budat >= @VonDatumDesAktuellenJahres and bkor_budat < @BisDatumDesAktuellenJahres
AND bkor_bestandsart = 'B'
AND bkor_buchart in (9, 16))";

        /// <summary>
        /// Same sum as UmsatzAj, but over the whole previous calendar year: from its first day up
        /// to, but not including, the first day of the current year.
        /// </summary>
        private const String _SqlUpdateLetzterUmsatzVj = @"
DECLARE @VonDatumDesVorJahres DATETIME
DECLARE @BisDatumDesVorJahres DATETIME

SET @VonDatumDesVorJahres = DATEADD(DAY,0, DATEADD(MONTH, 0, DATEADD(YEAR, (YEAR(GETDATE()) -1) -1900, 0)))
SET @BisDatumDesVorJahres = DATEADD(DAY,0, DATEADD(MONTH, 0, DATEADD(YEAR, YEAR(GETDATE()) - 1900, 0)))

UPDATE #temp SET UmsatzVj = 
(SELECT CONVERT(INT, ISNULL(SUM(bkor_menge), 0) * -1)
FROM dbo.bkor WITH (NOLOCK) 
WHERE bkor_mandant = @Mandant
AND bkor_key_agru = #temp.abes_key_agru
AND bkor_key_aaus = #temp.abes_key_aaus
AND bkor_key_fili = #temp.abes_key_fili
AND bkor_budat >= @VonDatumDesVorJahres and bkor_budat < @BisDatumDesVorJahres
AND bkor_bestandsart = 'B'
AND bkor_buchart in (9, 16))";

        /// <summary>
        /// Same sum over the calendar year two years back, ending before the first day of the
        /// previous year.
        /// </summary>
        private const String _SqlUpdateLetzterUmsatzVVj = @"
DECLARE @VonDatumDesVorVorJahres DATETIME
DECLARE @BisDatumDesVorVorJahres DATETIME

SET @VonDatumDesVorVorJahres = DATEADD(DAY,0, DATEADD(MONTH, 0, DATEADD(YEAR, (YEAR(GETDATE()) -2) -1900, 0)))
SET @BisDatumDesVorVorJahres = DATEADD(DAY,0, DATEADD(MONTH, 0, DATEADD(YEAR, (YEAR(GETDATE()) -1)-1900, 0)))

UPDATE #temp SET UmsatzVVj = 
(SELECT CONVERT(INT, ISNULL(SUM(bkor_menge), 0) * -1)
FROM dbo.bkor WITH (NOLOCK) 
WHERE bkor_mandant = @Mandant
AND bkor_key_agru = #temp.abes_key_agru
AND bkor_key_aaus = #temp.abes_key_aaus
AND bkor_key_fili = #temp.abes_key_fili
AND bkor_budat >= @VonDatumDesVorVorJahres and bkor_budat < @BisDatumDesVorVorJahres
AND bkor_bestandsart = 'B'
AND bkor_buchart in (9, 16))";

        /// <summary>
        /// _ErstelleStatement replaces this with a new NosmSqlErsteller on every call, and the
        /// placeholder texts are read from that new instance.
        /// </summary>
        private ISqlErsteller _SqlErsteller;

        public NosmArtikelauswahlMapper()
            : this(new SqlErsteller())
        {}

        public NosmArtikelauswahlMapper(ISqlErsteller sqlErsteller)
        {
            _SqlErsteller = sqlErsteller;
        }

        /// <summary>
        /// Fills the template held in _SqlSelectAlle; the &lt;&lt;...&gt;&gt; markers are replaced
        /// in _ErstelleStatement and _ErmittleUpdateStatementFuerBerechneteFelder before execution.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Step order matters: #temp must exist before the updates, and Dispos uses the
            // BestandTage values set just before it. For each NOSM setting, ISNULL prefers the
            // active nosm row for the supplier and falls back to the row with nosm_key_lief = 0.
            // Dispos sums open bpag quantities whose delivery date lies from
            // BestandTageLieferverzug days ago to BestandTageBisLieferung days ahead (3 and 10
            // give now-3 to now+10). The final filter keeps rows with max above min and bestand +
            // transfer (plus leihgabe when nosm_auswahl_ist_bestand = 1) at or below min.
            _SqlSelectAlle = @"
SELECT	abes.*, agru_key_lief AS AgruKeyLief, 
		CONVERT(INT, 0) AS Dispos, 
		CONVERT(INT, 0) AS BestandTageBisLieferung, 
		CONVERT(INT, 0) AS BestandTageLieferverzug, 
		CONVERT(BIT, 1) DispoIstBestand,
		CONVERT(DATE, NULL) LetzterVerkauf,
		CONVERT(DATE, NULL) NaechsterLiefertermin,
        CONVERT(INT, NULL) UmsatzAj,
        CONVERT(INT, NULL) UmsatzVj,
        CONVERT(INT, NULL) UmsatzVVj
INTO	#temp
FROM	dbo.abes WITH (NOLOCK)
JOIN	dbo.agru WITH (NOLOCK) ON agru_mandant = @Mandant AND agru_key_agru = abes_key_agru
WHERE	abes_mandant = @Mandant
AND		abes_Max_Best > 0
<<PlatzhalterAbesKeyAgruFilter>>

UPDATE	#temp
SET		BestandTageBisLieferung = ISNULL(a.nosm_bestand_tage_bis_lieferung, b.nosm_bestand_tage_bis_lieferung),
		BestandTageLieferverzug = ISNULL(a.nosm_bestand_tage_lieferverzug, b.nosm_bestand_tage_lieferverzug),
		DispoIstBestand = ISNULL(a.nosm_dispo_ist_bestand, b.nosm_dispo_ist_bestand)
FROM	#temp
LEFT JOIN dbo.nosm AS a WITH(NOLOCK)
	ON		a.nosm_mandant	= @Mandant
	AND		a.nosm_aktiv	= 1
	AND		a.nosm_key_lief	= AgruKeyLief
LEFT JOIN dbo.nosm AS b WITH(NOLOCK)
	ON		b.nosm_mandant	= @Mandant
	AND		b.nosm_aktiv	= 1
	AND		b.nosm_key_lief = 0

UPDATE #temp SET Dispos =
(
	SELECT	ISNULL(SUM(bpag_menge - ISNULL(bpag_eing_menge, 0)), 0)
	FROM	dbo.bpag WITH(NOLOCK)
	WHERE	bpag_mandant = @Mandant
	AND		bpag_key_agru = abes_key_agru
	AND		bpag_key_aaus = abes_key_aaus
	AND		bpag_pos_ref = abes_pos_ref
	AND		bpag_key_fili = abes_key_fili
	AND		bpag_liefzeit BETWEEN DATEADD(DAY, BestandTageLieferverzug * -1, GETDATE()) AND DATEADD(DAY, BestandTageBisLieferung, GETDATE())
)
WHERE	abes_m_dispo > 0
AND		DispoIstBestand = 1

<<UpdateNaechsterLiefertermin>>
<<UpdateLetzterVerkauf>>
<<UpdateLetzterUmsatzAj>>
<<UpdateLetzterUmsatzVj>>
<<UpdateLetzterUmsatzVVj>>

SELECT TOP 10000 <<PlatzhalterSelect>>
--  FROM dbo.abes WITH (NOLOCK)
  FROM #temp WITH (NOLOCK)
       <<PlatzhalterJoin>>
 WHERE <<PlatzhalterWhere>>
   AND abes_max_best > 0
   AND abes_max_best > abes_min_best
   AND abes_m_bestand + abes_m_transfer + (CASE WHEN nosm_mandant IS NOT NULL AND nosm_auswahl_ist_bestand = 1 THEN abes_m_leihgabe ELSE 0 END) <= abes_min_best
   AND abes_key_fili > 0
   AND fili_deldat is NULL

 ORDER BY abes_key_agru, abes_key_aaus, abes_key_fili, abes_pos_ref

DROP TABLE #temp
";
        }

        /// <summary>
        /// Runs the whole selection and returns the grouped articles; the filter parameters bound
        /// to the command come from _FilterWandler after the filters have been converted.
        /// </summary>
        public ObservableCollection<NosmArtikel> HoleArtikelAuswahl(ServerParameter serverParameter, IList<Filterkriterium> filter, IList<int> listeKeyAgru, ObservableCollection<Ferg> ferg, bool istDieDbVerschluesselt,
            ArtikellistenDefinitionen listenDefinitionen)
        {
            // The chosen columns include those requested through ferg and every definition marked
            // ImmerHinzufuegen.
            Dictionary<int, ListenDefinition> listeVerwendeterSpalten = _ErmittleVerwendeteSpalten(ferg);
            List<String> verwendeteSpalten = listeVerwendeterSpalten.Select(x => x.Value.Feldname).ToList();

            // Must run before _ErstelleStatement and the parameter list below, since both read
            // WhereStatement and Parameterliste from _FilterWandler.
            _WandleFilterkriterien(serverParameter, filter);

            String sqlStatement = _ErstelleStatement(serverParameter, listeVerwendeterSpalten, verwendeteSpalten, filter, listeKeyAgru, ferg, istDieDbVerschluesselt, listenDefinitionen);

            return _FuehreSqlStatementAus(serverParameter, Abfragen.ErzeugeParameterAus(_FilterWandler.Parameterliste), sqlStatement);
        }

        /// <summary>
        /// Produces the executable SQL text by filling every placeholder in _SqlSelectAlle.
        /// </summary>
        private String _ErstelleStatement(ServerParameter serverParameter, Dictionary<int, ListenDefinition> listenDefinition, List<String> verwendeteSpalten, 
            IList<Filterkriterium> filter, IList<int> listeKeyAgru, ObservableCollection<Ferg> ferg, bool istDieDbVerschluesselt,
            ArtikellistenDefinitionen listenDefinitionen)
        {
            FilterJoinsAbes filterJoinsAbes = new FilterJoinsAbes();
            _SqlErsteller = new NosmSqlErsteller(listenDefinition, filterJoinsAbes.Joins, istDieDbVerschluesselt, filterJoinsAbes.AbhaengigeJoins);
            // Erstelle has to run before PlatzhalterFeldListe and PlatzhalterJoin are read in the
            // return statement.
            _SqlErsteller.Erstelle(serverParameter, filter, ferg, listenDefinitionen);
            // The optional update blocks are inserted first, so the later Replace calls work on
            // the template without these markers.
            String sqlStatement = _ErmittleUpdateStatementFuerBerechneteFelder(verwendeteSpalten, _SqlSelectAlle);
            String berechneterFilterFuerAbesKeyAgru = _ErstelleFilterFuerAbesKeyAgru(listeKeyAgru);
            // String.Replace substitutes every occurrence of each marker, so a marker that appears
            // twice would get the same text in both places.
            return sqlStatement.Replace("<<PlatzhalterSelect>>", _SqlErsteller.PlatzhalterFeldListe).Replace("<<PlatzhalterJoin>>", _SqlErsteller.PlatzhalterJoin).Replace("<<PlatzhalterAbesKeyAgruFilter>>", berechneterFilterFuerAbesKeyAgru).Replace("<<PlatzhalterWhere>>", _FilterWandler.WhereStatement);
        }

        /// <summary>
        /// Builds the optional IN filter that restricts #temp to the given agru keys.
        /// </summary>
        private String _ErstelleFilterFuerAbesKeyAgru(IList<int> listeKeyAgru)
        {
            // Null or empty input yields an empty string, so no agru key restriction is applied.
            if(listeKeyAgru == null || !listeKeyAgru.Any())
            {
                return String.Empty;
            }

            // For keys 3, 7 and 12 the result is "AND abes_key_agru IN (3, 7, 12)"; the values are
            // ints, so they are written directly.
            return String.Format("AND abes_key_agru IN ({0})", String.Join(", ", listeKeyAgru));
        }

        /// <summary>
        /// Each of the five derived columns gets its UPDATE only when it is among the used fields;
        /// otherwise its marker is removed and the column keeps the NULL from the initial SELECT
        /// INTO.
        /// </summary>
        private String _ErmittleUpdateStatementFuerBerechneteFelder(List<String> listeVerwendeteFelder, String sqlSelect)
        {
            sqlSelect = _ErsetzePlatzhalterFuerBerechnetesFeld(listeVerwendeteFelder, sqlSelect, "NaechsterLiefertermin", "<<UpdateNaechsterLiefertermin>>", _SqlUpdateNaechsterLiefertermin);
            sqlSelect = _ErsetzePlatzhalterFuerBerechnetesFeld(listeVerwendeteFelder, sqlSelect, "LetzterVerkauf", "<<UpdateLetzterVerkauf>>", _SqlUpdateLetzterVerkauf);
            sqlSelect = _ErsetzePlatzhalterFuerBerechnetesFeld(listeVerwendeteFelder, sqlSelect, "UmsatzAj", "<<UpdateLetzterUmsatzAj>>", _SqlUpdateLetzterUmsatzAj);
            sqlSelect = _ErsetzePlatzhalterFuerBerechnetesFeld(listeVerwendeteFelder, sqlSelect, "UmsatzVj", "<<UpdateLetzterUmsatzVj>>", _SqlUpdateLetzterUmsatzVj);
            sqlSelect = _ErsetzePlatzhalterFuerBerechnetesFeld(listeVerwendeteFelder, sqlSelect, "UmsatzVVj", "<<UpdateLetzterUmsatzVVj>>", _SqlUpdateLetzterUmsatzVVj);
            return sqlSelect;
        }

        /// <summary>
        /// Replaces the marker with the update SQL when berechnetesFeld is in the list, or with an
        /// empty string otherwise. The lookup is an exact, case-sensitive match on the field name.
        /// </summary>
        private String _ErsetzePlatzhalterFuerBerechnetesFeld(List<String> listeBerechneteFelder, String sqlSelect, String berechnetesFeld, String platzhalter, String ersetzenDurch)
        {
            if (!listeBerechneteFelder.Contains(berechnetesFeld))
            {
                ersetzenDurch = String.Empty;
            }

            return sqlSelect.Replace(platzhalter, ersetzenDurch);
        }

        /// <summary>
        /// Keeps the NOSM list definitions whose key, cast to short, equals some
        /// ferg_listenreferenz, plus every definition marked ImmerHinzufuegen.
        /// </summary>
        private Dictionary<int, ListenDefinition> _ErmittleVerwendeteSpalten(IEnumerable<Ferg> ferg)
        {
            NosmListenDefinitionen alleSpalten = new NosmListenDefinitionen();
            List<short> listeReferenzen = ferg.Select(y => y.ferg_listenreferenz).ToList();

            return (from x in alleSpalten where listeReferenzen.Contains((short)x.Key) || x.Value.ImmerHinzufuegen select x).ToDictionary(e => e.Key, e => e.Value);
        }

        /// <summary>
        /// The mapper is read-only: key checks, deletion and saving all throw.
        /// </summary>
        protected override void _PruefeSchluesselFelder(NosmArtikel element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(NosmArtikel element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(NosmArtikel element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Maps one result row onto a NosmArtikel; every column named here is read from the current
        /// reader row.
        /// </summary>
        public override NosmArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new NosmArtikel
            {
                Mandant = _ErmittleWert<byte>(datensatz, "abes_mandant"),
                abes_key_agru = _ErmittleWert<int>(datensatz, "abes_key_agru"),
                abes_key_aaus = _ErmittleWert<byte>(datensatz, "abes_key_aaus"),
                abes_key_fili = _ErmittleWert<int>(datensatz, "abes_key_fili"),
                abes_pos_ref = _ErmittleWert<byte>(datensatz, "abes_pos_ref"),
                abes_min_best = _ErmittleWert<decimal?>(datensatz, "abes_min_best"),
                abes_max_best = _ErmittleWert<decimal?>(datensatz, "abes_max_best"),
                abes_m_bestand = _ErmittleWert<decimal>(datensatz, "abes_m_bestand"),
                abes_m_dispo = _ErmittleWert<decimal>(datensatz, "abes_m_dispo"),
                abes_m_eingang = _ErmittleWert<decimal>(datensatz, "abes_m_eingang"),
                abes_m_bestellt = _ErmittleWert<decimal>(datensatz, "abes_m_bestellt"),
                arek_netto = _ErmittleWert<decimal>(datensatz, "arek_netto"),
                arek_brutto = _ErmittleWert<decimal>(datensatz, "arek_brutto"),
                arvk_vk_akt = _ErmittleWert<decimal>(datensatz, "arvk_vk_akt"),
                arvk_vk_soll = _ErmittleWert<decimal>(datensatz, "arvk_vk_soll"),
                arek_ek_lief = _ErmittleWert<decimal>(datensatz, "arek_ek_lief"),
                arek_kurs = _ErmittleWert<decimal>(datensatz, "arek_kurs"),
                Dispos = _ErmittleWert<int>(datensatz, "Dispos"),
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                BevorzugterLieferant = _ErmittleWert<string>(datensatz, "BevorzugterLieferant"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                LetzterVerkauf = _ErmittleWert<DateTime?>(datensatz, "LetzterVerkauf"),
                NaechsterLiefertermin = _ErmittleWert<DateTime?>(datensatz, "NaechsterLiefertermin"),
                UmsatzAj = _ErmittleWert<int?>(datensatz, "UmsatzAj"),
                UmsatzVj = _ErmittleWert<int?>(datensatz, "UmsatzVj"),
                UmsatzVVj = _ErmittleWert<int?>(datensatz, "UmsatzVVj")
            };
        }

        /// <summary>
        /// Reads all rows in order; rows for the same article are merged in _FuegePositionHinzu
        /// rather than added separately.
        /// </summary>
        protected override void _LiesDatenInListeAus(IDataReader reader, IList<NosmArtikel> ergebnisliste)
        {
            while (reader.Read())
            {
                _FuegePositionHinzu(reader, ergebnisliste);
            }
        }

        /// <summary>
        /// Adds one reader row as a Buchungsmenge. The first row for a key creates the article, and
        /// its header values are kept. Later rows only append entries, so two rows differing only
        /// in pos_ref (1 and 2) give one article with two entries. BerechneSummen runs after every
        /// addition.
        /// </summary>
        private void _FuegePositionHinzu(IDataReader reader, IList<NosmArtikel> ergebnisliste)
        {
            NosmArtikel position = ErzeugeUndAktualisiereDatenObjektAus(reader);
            // Searches the whole result list so far, so each new row is compared against every
            // collected article.
            NosmArtikel existierendeArtikelposition = _ErmittleExistierendeArtikelposition(ergebnisliste, position);

            if (existierendeArtikelposition == null)
            {
                position.Buchungsmengen = new List<NosmBuchungsmenge>();
                position.Buchungsmengen.Add(_ErstelleNeueBuchungFuer(position));
                ergebnisliste.Add(position);
                existierendeArtikelposition = position;
            }
            else
            {
                existierendeArtikelposition.Buchungsmengen.Add(_ErstelleNeueBuchungFuer(position));
            }
            existierendeArtikelposition.BerechneSummen();
        }

        /// <summary>
        /// Copies one row's quantities and prices into a booking entry for its branch and pos_ref.
        /// </summary>
        private NosmBuchungsmenge _ErstelleNeueBuchungFuer(NosmArtikel position)
        {
            NosmBuchungsmenge neueBuchung = new NosmBuchungsmenge();

            // The nullable decimal casts to Int32? truncate toward zero and turn null into 0, e.g.
            // a min_best of 4.7 becomes 4.
            neueBuchung.abes_min_best = (Int32?)position.abes_min_best ?? 0;
            neueBuchung.abes_max_best = (Int32?)position.abes_max_best ?? 0;
            neueBuchung.abes_m_bestand = position.abes_m_bestand;
            neueBuchung.abes_m_dispo = position.abes_m_dispo;
            neueBuchung.abes_m_eingang = position.abes_m_eingang;
            neueBuchung.abes_m_bestellt = position.abes_m_bestellt;
            neueBuchung.arek_netto = position.arek_netto;
            neueBuchung.arek_brutto = position.arek_brutto;
            neueBuchung.arvk_vk_akt = position.arvk_vk_akt;
            neueBuchung.arvk_vk_soll = position.arvk_vk_soll;
            neueBuchung.arek_ek_lief = position.arek_ek_lief;
            neueBuchung.arek_kurs = position.arek_kurs;

            // Bestand adds Dispos to the physical stock and truncates: 10.5 stock plus 3 Dispos
            // gives 13.
            neueBuchung.Bestand = (int)(position.abes_m_bestand + position.Dispos);
            neueBuchung.FiliKey = position.abes_key_fili;
            neueBuchung.PosRef = position.abes_pos_ref;
            neueBuchung.Dispos = position.Dispos;
            neueBuchung.Offen = (int)position.abes_m_dispo;

            return neueBuchung;
        }

        /// <summary>
        /// The match key leaves out pos_ref, so rows that differ only in pos_ref land on the same
        /// article.
        /// </summary>
        private NosmArtikel _ErmittleExistierendeArtikelposition(IEnumerable<NosmArtikel> ergebnisliste, NosmArtikel position)
        {
            return ergebnisliste.FirstOrDefault(x => x.Mandant.Equals(position.Mandant) && x.abes_key_agru.Equals(position.abes_key_agru) && x.abes_key_aaus.Equals(position.abes_key_aaus) && x.abes_key_fili.Equals(position.abes_key_fili));
        }
    }
}
