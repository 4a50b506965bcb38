/*
 * Maps rows of the dbo.kabt table to Kabt objects and back, giving the DatenMapper base class the
 * SQL texts, parameter arrays, key check and validation it works with. It also builds a two-step
 * receipt text query. The filter and join creators turn the overview filter values into criteria
 * and extra join text, the result limit is read from the application settings, and the finished
 * SQL goes to _HoleAlleFuerFilter. A second lookup fetches rows for a list of receipt numbers by
 * turning that list into a SelectIn criterion on kabt_bonnr. The query methods read the SQL fields
 * that the two _Definiere overrides fill.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
   public class KabtMapper : DatenMapper<Kabt>, IKabtMapper
   {
      /// <summary>
      /// Turns the overview filter values into the criteria that HoleBonnsFuer passes to
      /// _HoleAlleFuerFilter.
      /// </summary>
      private readonly IBontextFilterErsteller _FilterErsteller;

      /// <summary>
      /// Produces the text that replaces &lt;&lt;PlatzhalterJoin&gt;&gt; in the receipt text query.
      /// </summary>
      private readonly IBontextJoinErsteller _JoinErsteller;

      /// <summary>
      /// Two-step receipt text query with placeholders. It is set in
      /// _DefiniereZusaetzlicheSqlStatements and only ever used as a template, because
      /// HoleBonnsFuer works on a copy returned by Replace.
      /// </summary>
      private string _SqlSelectBonText;

      /// <summary>
      /// Uses the default filter and join creators.
      /// </summary>
      public KabtMapper()
         : this(new BontextFilterErsteller(), new BontextJoinErsteller())
      {
      }

      /// <summary>
      /// Lets callers supply other creators. The arguments are stored without a null check, so a
      /// null creator only fails later, when HoleBonnsFuer calls it.
      /// </summary>
      public KabtMapper(IBontextFilterErsteller filterErsteller, IBontextJoinErsteller joinErsteller)
      {
         _FilterErsteller = filterErsteller;
         _JoinErsteller = joinErsteller;
      }

      protected override void _DefiniereZusaetzlicheSqlStatements()
      {
         // Short list query that returns only the mandant column.
         _SqlSelectKurzliste = "SELECT kabt_mandant FROM dbo.kabt WHERE kabt_mandant = @Mandant";

         // The first batch collects distinct receipt headers from kabk, plus any kabp rows of the
         // same store, till, key and receipt number, into a temp table; extra joins and criteria
         // go in through the placeholders. The second batch joins those headers to kabt, matching
         // kabt_lfdnr to kabk_bonnr, and returns the newest TOP n rows. The order is date, then
         // kast key, then receipt number, all descending, with store and till ascending to break
         // ties. The temp table is dropped at the end of the same text.
         _SqlSelectBonText = @"SELECT DISTINCT kabk_mandant, kabk_key_fili, kabk_kasse, kabk_key_kast, kabk_bonnr, kabk_datum
   INTO #TmpKabtAbfrage
  FROM dbo.kabk WITH(NOLOCK)
  LEFT JOIN dbo.kabp WITH(NOLOCK)
    ON kabp_mandant  = @Mandant
   AND kabp_key_fili = kabk_key_fili
   AND kabp_kasse    = kabk_kasse
   AND kabp_key_kast = kabk_key_kast
   AND kabp_bonnr    = kabk_bonnr
<<PlatzhalterJoin>>
 WHERE kabk_mandant = @Mandant
  <<PlatzhalterWhere>>
ORDER BY kabk_datum desc

SELECT TOP <<PlatzhalterSelectTop>> kabt_bonnr, 
           CONVERT(VARCHAR(MAX), kabt_bontext) AS kabt_bontext
  FROM #TmpKabtAbfrage
  JOIN dbo.kabt WITH(NOLOCK)
    ON kabt_mandant  = @Mandant
   AND kabt_key_fili = kabk_key_fili
   AND kabt_kasse    = kabk_kasse
   AND kabt_key_kast = kabk_key_kast
   AND kabt_lfdnr    = kabk_bonnr
 ORDER BY kabk_datum DESC, kabk_key_kast DESC, kabk_bonnr DESC, kabk_key_fili, kabk_kasse

DROP TABLE #TmpKabtAbfrage";
      }

      public ObservableCollection<Kabt> HoleBonnsFuer(ServerParameter serverParameter, KassenbonUebersichtFilterParameter filterwerte)
      {
         // The filter values are read twice, once for WHERE criteria and once for join text, so
         // both creators must agree on which filters need a join.
         IList<Filterkriterium> filterkriterien = _FilterErsteller.ErstelleFilterAus(filterwerte);
         string joinPlatzhalter = _JoinErsteller.ErstelleJoinAus(filterwerte);
         string maxErgebisseGrenze = _HoleMaxErgebnismengeAusDerConfig();
         // Only the join and TOP placeholders are replaced here. <<PlatzhalterWhere>> stays in the
         // text that goes to _HoleAlleFuerFilter together with the criteria.
         string sql = _SqlSelectBonText.Replace("<<PlatzhalterJoin>>", joinPlatzhalter)
                                       .Replace("<<PlatzhalterSelectTop>>", maxErgebisseGrenze);

         var bonntexteExtend = _HoleAlleFuerFilter(serverParameter, filterkriterien, sql);
         return bonntexteExtend;
      }

      public ObservableCollection<Kabt> HoleBonnsFuer(ServerParameter serverParameter, IList<string> bonnrliste)
      {
         // The receipt numbers become one SelectIn criterion on kabt_bonnr, which is run against
         // the plain select-all statement for the mandant.
         var filter = _ErstelleBonNrFilter(bonnrliste);

         var list = _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectAlle);
         return list;
      }

      /// <summary>
      /// Builds a comma-separated list of quoted receipt numbers, doubling any single quote inside
      /// a value. For example, ["12", "A'B"] becomes "'12','A''B'". A null entry gives '' because
      /// string.Format writes a null argument as empty text.
      /// </summary>
      private IList<Filterkriterium> _ErstelleBonNrFilter(IList<string> bonnrliste)
      {
         var bons = string.Empty;
         foreach (var bon in bonnrliste)
         {
            if (bons.Length > 0)
            {
               bons += ",";
            }

            bons += string.Format("'{0}'", bon == null ? null : bon.Replace("'", "''"));
         }

         var filter = Filterkriterium.FilterkriterienFuer(Filtertyp.Liste, Operator.SelectIn, "kabt_bonnr", bons);
         return filter;
      }

      /// <summary>
      /// Returns the configured result limit as text for the TOP clause. It is virtual so a
      /// subclass can supply a different limit.
      /// </summary>
      protected virtual string _HoleMaxErgebnismengeAusDerConfig()
      {
         var grenze = ConfigurationManager.AppSettings["MaxErgebnismengeKassenBons"];
         int grenzwert;
         // A missing setting, or one that int.TryParse rejects, falls back to "1000". For example,
         // "250" is returned unchanged, while "abc" gives "1000". The original string is returned
         // rather than the parsed number.
         if (grenze == null || !int.TryParse(grenze, out grenzwert))
         {
            grenze = "1000";
         }

         return grenze;
      }

      protected override void _DefiniereGenerierteSqlStatements()
      {
         // The statements for one row all filter on the same five key columns, which are mandant,
         // store, till, kast key and lfdnr. Their @Kabt names must match the parameter arrays
         // built below.
         _SqlSelectAlle = /*lang=TSQL,prefix=SELECT *,strict*/ "SELECT * FROM dbo.kabt WHERE kabt_mandant = @Mandant";
         _SqlSelectEinen = /*lang=TSQL,prefix=SELECT *,strict*/ "SELECT * FROM kabt WHERE kabt_mandant = @KabtMandant"
            + "   AND kabt_key_fili = @KabtKeyFili"
            + "   AND kabt_kasse = @KabtKasse"
            + "   AND kabt_key_kast = @KabtKeyKast"
            + "   AND kabt_lfdnr = @KabtLfdnr";
         _SqlDelete = /*lang=TSQL,prefix=DELETE *,strict*/ "DELETE FROM kabt WHERE kabt_mandant = @KabtMandant"
            + "   AND kabt_key_fili = @KabtKeyFili"
            + "   AND kabt_kasse = @KabtKasse"
            + "   AND kabt_key_kast = @KabtKeyKast"
            + "   AND kabt_lfdnr = @KabtLfdnr";
         _SqlUpdate = /*lang=TSQL,prefix= UPDATE kabt*/ " UPDATE kabt"
            + "    SET kabt_bonnr = @KabtBonnr,"
            + "        kabt_key_kund = @KabtKeyKund,"
            + "        kabt_artikel = @KabtArtikel,"
            + "        kabt_personal = @KabtPersonal,"
            + "        kabt_gutscheine = @KabtGutscheine,"
            + "        kabt_bontext = @KabtBontext,"
            + "        kabt_status = @KabtStatus,"
            + "        kabt_editor = @KabtEditor,"
            + "        kabt_editdat = @KabtEditdat"
            + " WHERE kabt_mandant = @KabtMandant"
            + "   AND kabt_key_fili = @KabtKeyFili"
            + "   AND kabt_kasse = @KabtKasse"
            + "   AND kabt_key_kast = @KabtKeyKast"
            + "   AND kabt_lfdnr = @KabtLfdnr";
         _SqlInsert = /*lang=TSQL,prefix=INSERT kabt*/ "INSERT kabt (kabt_mandant, kabt_key_fili, kabt_kasse, kabt_key_kast,"
            + "   kabt_lfdnr, kabt_bonnr, kabt_key_kund, kabt_artikel,"
            + "   kabt_personal, kabt_gutscheine, kabt_bontext, kabt_status,"
            + "   kabt_editor, kabt_editdat)"
            + " VALUES (@KabtMandant, @KabtKeyFili, @KabtKasse, @KabtKeyKast,"
            + "   @KabtLfdnr, @KabtBonnr, @KabtKeyKund, @KabtArtikel,"
            + "   @KabtPersonal, @KabtGutscheine, @KabtBontext, @KabtStatus,"
            + "   @KabtEditor, @KabtEditdat)";
         // Delete-by-filter uses @Mandant, not @KabtMandant, so it needs the plain mandant
         // parameter rather than the element parameters.
         _SqlDeleteFuerFilter = "DELETE FROM kabt WHERE kabt_mandant = @Mandant";
      }

      /// <summary>
      /// Rejects an element whose mandant or till is zero or less. The store, kast key and lfdnr
      /// parts of the key are not checked here.
      /// </summary>
      protected override void _PruefeSchluesselFelder(Kabt element)
      {
         if (element.kabt_mandant <= 0 || element.kabt_kasse <= 0)
         {
            throw new ArgumentException();
         }
      }

      /// <summary>
      /// Reads every kabt column by name into a new Kabt.
      /// </summary>
      public override Kabt ErzeugeDatenObjektAus(IDataRecord datensatz)
      {
         var element = new Kabt();

         element.kabt_mandant = _ErmittleWert<byte>(datensatz, "kabt_mandant");
         element.kabt_key_fili = _ErmittleWert<int>(datensatz, "kabt_key_fili");
         element.kabt_kasse = _ErmittleWert<byte>(datensatz, "kabt_kasse");
         element.kabt_key_kast = _ErmittleWert<int>(datensatz, "kabt_key_kast");
         element.kabt_lfdnr = _ErmittleWert<int>(datensatz, "kabt_lfdnr");
         element.kabt_bonnr = _ErmittleWert<string>(datensatz, "kabt_bonnr");
         element.kabt_key_kund = _ErmittleWert<int?>(datensatz, "kabt_key_kund");
         element.kabt_artikel = _ErmittleWert<string>(datensatz, "kabt_artikel");
         element.kabt_personal = _ErmittleWert<string>(datensatz, "kabt_personal");
         element.kabt_gutscheine = _ErmittleWert<string>(datensatz, "kabt_gutscheine");
         element.kabt_bontext = _ErmittleWert<string>(datensatz, "kabt_bontext");
         element.kabt_status = _ErmittleWert<byte>(datensatz, "kabt_status");
         element.kabt_editor = _ErmittleWert<short>(datensatz, "kabt_editor");
         element.kabt_editdat = _ErmittleWert<DateTime>(datensatz, "kabt_editdat");

         // A freshly loaded record is marked as unchanged.
         element.Status = ElementStatus.Unveraendert;

         return element;
      }

      /// <summary>
      /// Covers every placeholder used by _SqlInsert and _SqlUpdate, so the same array serves both
      /// statements.
      /// </summary>
      protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Kabt element)
      {
         IDataParameter[] parameter = {
            Abfragen.ErzeugeParameter("@KabtMandant", element.kabt_mandant),
            Abfragen.ErzeugeParameter("@KabtKeyFili", element.kabt_key_fili),
            Abfragen.ErzeugeParameter("@KabtKasse", element.kabt_kasse),
            Abfragen.ErzeugeParameter("@KabtKeyKast", element.kabt_key_kast),
            Abfragen.ErzeugeParameter("@KabtLfdnr", element.kabt_lfdnr),
            Abfragen.ErzeugeParameter("@KabtBonnr", element.kabt_bonnr),
            Abfragen.ErzeugeParameter("@KabtKeyKund", element.kabt_key_kund),
            Abfragen.ErzeugeParameter("@KabtArtikel", element.kabt_artikel),
            Abfragen.ErzeugeParameter("@KabtPersonal", element.kabt_personal),
            Abfragen.ErzeugeParameter("@KabtGutscheine", element.kabt_gutscheine),
            Abfragen.ErzeugeParameter("@KabtBontext", element.kabt_bontext),
            Abfragen.ErzeugeParameter("@KabtStatus", element.kabt_status),
            Abfragen.ErzeugeParameter("@KabtEditor", element.kabt_editor),
            Abfragen.ErzeugeParameter("@KabtEditdat", element.kabt_editdat) };

         return parameter;
      }

      /// <summary>
      /// Only the five key columns, matching the WHERE clauses of _SqlDelete and _SqlSelectEinen.
      /// </summary>
      protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Kabt element)
      {
         IDataParameter[] parameter = {
            Abfragen.ErzeugeParameter("@KabtMandant", element.kabt_mandant),
            Abfragen.ErzeugeParameter("@KabtKeyFili", element.kabt_key_fili),
            Abfragen.ErzeugeParameter("@KabtKasse", element.kabt_kasse),
            Abfragen.ErzeugeParameter("@KabtKeyKast", element.kabt_key_kast),
            Abfragen.ErzeugeParameter("@KabtLfdnr", element.kabt_lfdnr)};

         return parameter;
      }

      /// <summary>
      /// Replaces AktuelleFehlermeldungen with the result of a new KabtPruefung run on the element.
      /// </summary>
      protected override void _SetzeAktuelleFehlermeldungenFuer(Kabt element)
      {
         AktuelleFehlermeldungen = new KabtPruefung().Pruefe(element);
      }
   }
}
