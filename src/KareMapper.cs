/*
 * Maps rows of the dbo.kare table to Kare objects and back for the DatenMapper base class. It
 * defines the SQL texts, a key check, row reading and parameter arrays. Every statement for one
 * row identifies it by six columns: receipt position, receipt number, kast key, till, mandant and
 * store. The @Kare parameter names in the SQL must match those built in the two parameter methods.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
   public class KareMapper : DatenMapper<Kare>, IKareMapper
   {
      protected override void _DefiniereZusaetzlicheSqlStatements()
      {
         // Short list query that returns only the mandant column for the current mandant.
         _SqlSelectKurzliste = "SELECT kare_mandant FROM dbo.kare WHERE kare_mandant = @Mandant";
      }

      protected override void _DefiniereGenerierteSqlStatements()
      {
         _SqlSelectAlle = /*lang=TSQL,prefix=SELECT *,strict*/ "SELECT * FROM dbo.kare WHERE kare_mandant = @Mandant";
         // Selects one row by the full six-column key. _SqlDelete and _SqlUpdate use the same
         // WHERE clause, so adding a key column means changing all three statements and the
         // deletion parameters.
         _SqlSelectEinen = /*lang=TSQL,prefix=SELECT *,strict*/ "SELECT * FROM kare WHERE kare_bonpos = @KareBonpos"
            + "   AND kare_bonnr = @KareBonnr"
            + "   AND kare_key_kast = @KareKeyKast"
            + "   AND kare_kasse = @KareKasse"
            + "   AND kare_mandant = @KareMandant"
            + "   AND kare_key_fili = @KareKeyFili";
         _SqlDelete = /*lang=TSQL,prefix=DELETE *,strict*/ "DELETE FROM kare WHERE kare_bonpos = @KareBonpos"
            + "   AND kare_bonnr = @KareBonnr"
            + "   AND kare_key_kast = @KareKeyKast"
            + "   AND kare_kasse = @KareKasse"
            + "   AND kare_mandant = @KareMandant"
            + "   AND kare_key_fili = @KareKeyFili";
         // Updates only the discount group, promotion, their amounts and the edit fields. The key
         // columns are never changed by an update.
         _SqlUpdate = /*lang=TSQL,prefix= UPDATE kare*/ " UPDATE kare"
            + "    SET kare_redgru = @KareRedgru,"
            + "        kare_redgru_betrag = @KareRedgruBetrag,"
            + "        kare_aktion = @KareAktion,"
            + "        kare_aktion_betrag = @KareAktionBetrag,"
            + "        kare_editor = @KareEditor,"
            + "        kare_editdat = @KareEditdat"
            + " WHERE kare_bonpos = @KareBonpos"
            + "   AND kare_bonnr = @KareBonnr"
            + "   AND kare_key_kast = @KareKeyKast"
            + "   AND kare_kasse = @KareKasse"
            + "   AND kare_mandant = @KareMandant"
            + "   AND kare_key_fili = @KareKeyFili";
         // Inserts all twelve columns. The parameter names match the array built by
         // _ErstelleParameterListeFuerSpeicherung.
         _SqlInsert = /*lang=TSQL,prefix=INSERT kare*/ "INSERT kare (kare_bonpos, kare_bonnr, kare_key_kast, kare_kasse,"
            + "   kare_mandant, kare_key_fili, kare_redgru, kare_redgru_betrag,"
            + "   kare_aktion, kare_aktion_betrag, kare_editor, kare_editdat)"
            + " VALUES (@KareBonpos, @KareBonnr, @KareKeyKast, @KareKasse,"
            + "   @KareMandant, @KareKeyFili, @KareRedgru, @KareRedgruBetrag,"
            + "   @KareAktion, @KareAktionBetrag, @KareEditor, @KareEditdat)";
         // Delete-by-filter uses @Mandant rather than @KareMandant, so it relies on the plain
         // mandant parameter.
         _SqlDeleteFuerFilter = "DELETE FROM kare WHERE kare_mandant = @Mandant";
      }

      /// <summary>
      /// Throws when the till or mandant is zero or less. Both are read as byte, so in practice
      /// only zero is rejected, and the other four key columns are not checked.
      /// </summary>
      protected override void _PruefeSchluesselFelder(Kare element)
      {
         if (element.kare_kasse <= 0 || element.kare_mandant <= 0)
         {
            throw new ArgumentException();
         }
      }

      /// <summary>
      /// Reads the kare columns by name. kare_bonnr is read as int here, while kabt_bonnr is read
      /// as string.
      /// </summary>
      public override Kare ErzeugeDatenObjektAus(IDataRecord datensatz)
      {
         var element = new Kare();

         element.kare_bonpos = _ErmittleWert<int>(datensatz, "kare_bonpos");
         element.kare_bonnr = _ErmittleWert<int>(datensatz, "kare_bonnr");
         element.kare_key_kast = _ErmittleWert<int>(datensatz, "kare_key_kast");
         element.kare_kasse = _ErmittleWert<byte>(datensatz, "kare_kasse");
         element.kare_mandant = _ErmittleWert<byte>(datensatz, "kare_mandant");
         element.kare_key_fili = _ErmittleWert<int>(datensatz, "kare_key_fili");
         element.kare_redgru = _ErmittleWert<string>(datensatz, "kare_redgru");
         element.kare_redgru_betrag = _ErmittleWert<decimal>(datensatz, "kare_redgru_betrag");
         element.kare_aktion = _ErmittleWert<string>(datensatz, "kare_aktion");
         element.kare_aktion_betrag = _ErmittleWert<decimal>(datensatz, "kare_aktion_betrag");
         element.kare_editor = _ErmittleWert<short>(datensatz, "kare_editor");
         element.kare_editdat = _ErmittleWert<DateTime>(datensatz, "kare_editdat");

         // A record just read from the database is marked as unchanged.
         element.Status = ElementStatus.Unveraendert;

         return element;
      }

      /// <summary>
      /// Supplies every placeholder of _SqlInsert and _SqlUpdate in one array.
      /// </summary>
      protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Kare element)
      {
         IDataParameter[] parameter = {Abfragen.ErzeugeParameter("@KareBonpos", element.kare_bonpos),
            Abfragen.ErzeugeParameter("@KareBonnr", element.kare_bonnr),
            Abfragen.ErzeugeParameter("@KareKeyKast", element.kare_key_kast),
            Abfragen.ErzeugeParameter("@KareKasse", element.kare_kasse),
            Abfragen.ErzeugeParameter("@KareMandant", element.kare_mandant),
            Abfragen.ErzeugeParameter("@KareKeyFili", element.kare_key_fili),
            Abfragen.ErzeugeParameter("@KareRedgru", element.kare_redgru),
            Abfragen.ErzeugeParameter("@KareRedgruBetrag", element.kare_redgru_betrag),
            Abfragen.ErzeugeParameter("@KareAktion", element.kare_aktion),
            Abfragen.ErzeugeParameter("@KareAktionBetrag", element.kare_aktion_betrag),
            Abfragen.ErzeugeParameter("@KareEditor", element.kare_editor),
            Abfragen.ErzeugeParameter("@KareEditdat", element.kare_editdat)};

         return parameter;
      }

      /// <summary>
      /// The six key columns used by _SqlDelete and _SqlSelectEinen.
      /// </summary>
      protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Kare element)
      {
         IDataParameter[] parameter = {Abfragen.ErzeugeParameter("@KareBonpos", element.kare_bonpos),
            Abfragen.ErzeugeParameter("@KareBonnr", element.kare_bonnr),
            Abfragen.ErzeugeParameter("@KareKeyKast", element.kare_key_kast),
            Abfragen.ErzeugeParameter("@KareKasse", element.kare_kasse),
            Abfragen.ErzeugeParameter("@KareMandant", element.kare_mandant),
            Abfragen.ErzeugeParameter("@KareKeyFili", element.kare_key_fili)};

         return parameter;
      }

      /// <summary>
      /// Stores the KarePruefung result for the element in AktuelleFehlermeldungen.
      /// </summary>
      protected override void _SetzeAktuelleFehlermeldungenFuer(Kare element)
      {
         AktuelleFehlermeldungen = new KarePruefung().Pruefe(element);
      }
   }
}
