/*
 * Read-only mapper that assembles ListenArtikel objects from article rows in agru, left-joined to
 * supplier rows in lief and extra rows in aaus. A search runs a caller-supplied filter against a
 * fixed select. Three loaders take a list of article keys, put the chosen column list and an IN
 * clause into a shared template, and execute it with the mandant as the only parameter. Deleted
 * articles are left out. The storage and key hooks throw NotSupportedException, so the mapper
 * cannot save or delete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
   public class ListenArtikelMapper : DatenMapper<ListenArtikel>, IListenArtikelMapper
   {
      /// <summary>
      /// Template with two placeholders, one for the selected columns and one for extra AND
      /// conditions. The left joins keep articles that have no supplier or aaus row.
      /// </summary>
      private const string _SqlSelectArtikeleingenschaft = /*lang=TSQL*/ @"
SELECT <<FeldListe>>
  FROM dbo.agru
  LEFT JOIN dbo.lief
    ON lief_mandant  = agru_mandant
   AND lief_key_lief = agru_key_lief
  LEFT JOIN dbo.aaus
    ON aaus_mandant  = agru_mandant
   AND aaus_key_agru = agru_key_agru
  WHERE agru_mandant = @Mandant
   <<PlatzhalterWhere>>
   AND agru_deldat IS NULL
 ORDER BY agru_anr";

      private string _SqlSelectModellUndBestellnummerSuche;

      protected override void _DefiniereGenerierteSqlStatements()
      {
         // Unlike the shared template, this text has no WHERE keyword and no mandant condition.
         // The text that replaces <<PlatzhalterWhere>> must therefore start the WHERE clause
         // itself so that the following AND is valid.
         _SqlSelectModellUndBestellnummerSuche = /*lang=TSQL*/ @"
SELECT agru_anr, agru_key_agru, lief_kurz, agru_libez, aaus_lianr, lief_key_lief, aaus_bild_name
  FROM dbo.agru
  LEFT JOIN dbo.lief
    ON lief_mandant  = agru_mandant
   AND lief_key_lief = agru_key_lief
  LEFT JOIN dbo.aaus
    ON aaus_mandant  = agru_mandant
   AND aaus_key_agru = agru_key_agru
 <<PlatzhalterWhere>>
   AND agru_deldat IS NULL
 ORDER BY agru_anr";
      }

      public IList<ListenArtikel> SucheArtikelFuer(ServerParameter serverParameter, List<Filterkriterium> filter)
      {
         return _HoleAlleFuerFilter(serverParameter, filter, _SqlSelectModellUndBestellnummerSuche);
      }

      /// <summary>
      /// Reads six columns into a ListenArtikel. The loaders select only some of them, so what the
      /// other properties receive depends on _ErmittleWert.
      /// </summary>
      public override ListenArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
      {
         var artikel = new ListenArtikel
                          {
                            Artikelnummer = _ErmittleWert<string>(datensatz, "agru_anr"),
                            ArtikelKey = _ErmittleWert<int>(datensatz, "agru_key_agru"),
                            HerstellerKurzBez = _ErmittleWert<string>(datensatz, "lief_kurz"),
                            Modell = _ErmittleWert<string>(datensatz, "agru_libez"),
                            BestellNrHersteller = _ErmittleWert<string>(datensatz, "aaus_lianr"),
                            Bildname = _ErmittleWert<string>(datensatz, "aaus_bild_name")
                         };

         return artikel;
      }

      public IList<ListenArtikel> LadeBilderFuer(ServerParameter serverParameter, List<int> keyAgruListe)
      {
         // An empty key list returns at once, because otherwise the query would contain "IN ()",
         // which T-SQL rejects.
         if (keyAgruListe.Count == 0)
         {
            return new List<ListenArtikel>();
         }

         var sql = _SqlSelectArtikeleingenschaft.Replace("<<FeldListe>>", "agru_key_agru, aaus_bild_name");
         // The integer keys are joined as literal text. For example, [5, 17] gives "AND
         // agru_key_agru IN (5,17)".
         sql = sql.Replace("<<PlatzhalterWhere>>", "AND agru_key_agru IN (" + string.Join(",", keyAgruListe) + ")");

         var parameter = _ErzeugeAbfrageParameterFuer(serverParameter);
         var liste = _FuehreSqlStatementAus(serverParameter, parameter, sql);

         // A null or empty result becomes a new empty list, so callers never receive null.
         if (liste != null && liste.Any())
         {
            return liste;
         }
         else
         {
            return new List<ListenArtikel>();
         }
      }

      public IList<ListenArtikel> LadeHerstellerdatenFuer(ServerParameter serverParameter, List<int> keyAgruListe)
      {
         if (keyAgruListe.Count == 0)
         {
            return new List<ListenArtikel>();
         }

         // Same pattern as LadeBilderFuer, but it selects the manufacturer order number and the
         // supplier short name instead of the image name.
         var sql = _SqlSelectArtikeleingenschaft.Replace("<<FeldListe>>", "agru_key_agru, aaus_lianr, lief_kurz");
         sql = sql.Replace("<<PlatzhalterWhere>>", "AND agru_key_agru IN (" + string.Join(",", keyAgruListe) + ")");

         var parameter = _ErzeugeAbfrageParameterFuer(serverParameter);
         var liste = _FuehreSqlStatementAus(serverParameter, parameter, sql);

         if (liste != null && liste.Any())
         {
            return liste;
         }
         else
         {
            return new List<ListenArtikel>();
         }
      }

      public IList<ListenArtikel> LadeEingenschaftenFuer(ServerParameter serverParameter, List<int> keyAgruListe)
      {
         if (keyAgruListe.Count == 0)
         {
            return new List<ListenArtikel>();
         }

         // Selects the image name, order number and supplier short name together, combining what
         // the other two loaders fetch in one query.
         var sql = _SqlSelectArtikeleingenschaft.Replace("<<FeldListe>>", "agru_key_agru, aaus_bild_name, aaus_lianr, lief_kurz");
         sql = sql.Replace("<<PlatzhalterWhere>>", "AND agru_key_agru IN (" + string.Join(",", keyAgruListe) + ")");

         var parameter = _ErzeugeAbfrageParameterFuer(serverParameter);
         var liste = _FuehreSqlStatementAus(serverParameter, parameter, sql);

         if (liste != null && liste.Any())
         {
            return liste;
         }
         else
         {
            return new List<ListenArtikel>();
         }
      }

      private IDataParameter[] _ErzeugeAbfrageParameterFuer(ServerParameter serverparameter)
      {
         var parameter = new List<IDataParameter>
            {
               Abfragen.ErzeugeParameter("@Mandant", serverparameter.Mandant)
            };

         return parameter.ToArray();
      }

      /// <summary>
      /// This mapper never saves or deletes, so the key check and both parameter builders refuse to
      /// run.
      /// </summary>
      protected override void _PruefeSchluesselFelder(ListenArtikel element)
      {
         throw new NotSupportedException();
      }

      protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(ListenArtikel element)
      {
         throw new NotSupportedException();
      }

      protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(ListenArtikel element)
      {
         throw new NotSupportedException();
      }
   }
}
