/*
 * Loads the articles of return documents for one mandant and turns each result row into a
 * RetourenBelegartikel. _DefiniereGenerierteSqlStatements sets the select statement.
 * ErzeugeDatenObjektAus copies each column into the property of the same name.
 * _AktualisiereDatenobjektAus derives the supplier article number and variant from the several
 * aaus number columns. The column aliases in the SQL and the property names read through nameof
 * must stay identical for the mapping to find its values.
 */
using System;
using System.Data;
using ElvoNex.Backend.Basis;
using ElvoNex.Resourcen;
using ElvoNex.Tools;
using ElvoNex.Tools.Extensions;
using ElvoNex.Tools.Helfer;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  /// <summary>
  /// Klasse zum Erstellen von universellen Instanzen, weiche die Daten einer Retoure in den Stücklisten enthalten
  /// </summary>
  public class RetourenBelegartikelMapper : DatenMapper<RetourenBelegartikel>, IRetourenBelegartikelMapper
  {
    /// <summary>
    /// Erstellt die SQL-Statements, die an Hand der Objekteigenschaften erstellt werden konnten
    /// </summary>
    protected override void _DefiniereGenerierteSqlStatements()
    {
      // The subquery picks the VAT row with the latest mwst_ab for the article group's tax code
      // and the mandant's country that is not after the reference date. That date is
      // rvwb_druckdatum, or the position's creation date while it is NULL; with rates valid from A
      // < B and a reference date between them, A's rate is used. ISNULL turns missing left-join
      // values into empty strings or zero. Modell prefers a non-empty rvwp_ersatztext over
      // agru_libez. Any text replacing <<PlatzhalterWhere>> must start with AND or be empty.
      _SqlSelectAlle = @"
SELECT rvwp_key_rvwp AS KeyRvwp,
       ISNULL(rvwp_retourennummer, '') AS Retourennummer,
       rvwp_menge AS Menge, 
       rvwp_ek_brutto AS EkBrutto, 
       rvwp_ek_netto AS EkNetto, 
       rvwp_reparatur AS Reparatur, 
       rvwp_versandkosten AS Versandkosten, 
       rvwp_versandkosten_mwst_proz AS VersandkostenMwstProzent,
       rvwp_kosten_mwst_proz AS KostenMwstProzent, 
       rvwp_sonstiges1 AS Sonstiges1,
       rvwp_sonstiges2 AS Sonstiges2,
       rvwp_we_datum AS WeDatum,
       rvwp_retouren_posnr AS RetourenPosNr,
       rvwp_status_lieferant AS StatusLieferant,
       rvwp_editdat AS LetzteAenderung,
       ISNULL(rvwp_lieferscheinnummer, '') AS Lieferscheinnummer,
       lief_retouren_mwst AS SteuerArt,
       agru_anr AS ArtikelNr, 
       CASE WHEN LEN(ISNULL(rvwp_ersatztext, '')) = 0 THEN agru_libez ELSE rvwp_ersatztext END AS Modell,
       agru_key_herst AS KeyHerst,
       ISNULL(aaus_lianr, '') AS AausLiAnr, 
       ISNULL(aaus_lief_ausf, '') As AausLiefAusf,
       ISNULL(aaus_anrverein, '') AS AausAnrVerein,
       ISNULL(aaus_vere_ausf, '') AS AausVereAusf,
       ISNULL(aaus_herst_anr, '') AS AausHerstAnr,
       ISNULL(aaus_herst_ausf, '') AS AausHerstAusf,
       grps_druck AS Groesse, 
       ISNULL(fili_key_fili, 0) AS KeyFili, 
       CONVERT(int, ISNULL(fili_fili, 0)) AS FilialNr,
       ISNULL(fili_kurz, '') AS FiliKurz,
       lief_key_lief AS KeyLief,
       CONVERT(int, lief_lief) AS LieferantenNr,
       lief_kurz AS LiefKurz,
       ISNULL(lief_verein, '') AS LiefVerein,
       ISNULL(lief_retouren_konditionen, '') AS RetourenKonditionen,
       ISNULL(lief_vertrauenslimit, 0) AS Vertrauenslimit,
       lief_mit_vertrauenslimit AS MitVertrauenslimit,
       ISNULL(lief_ansart_retoure, 1) AS LiefAnsartRetoure,
       m1.mwst_proz AS MwstProzent, 
       ISNULL(g.tbst_text, '') AS Reklamationsgrund, 
       ISNULL(w.tbst_text, '') AS Erledigungswunsch,
       ISNULL(o.tbst_text, '') AS Wo,
       LTRIM(RTRIM(ISNULL(rvwp_bemerkung, ''))) AS Bemerkung,
       ISNULL(b1.benu_login, '') AS LetzterBearbeiter,
       reva_bez AS Versandart,
       ISNULL(b2.benu_name, ISNULL(b2.benu_login, '')) AS Veroeffentlicher,
       ISNULL(b2.benu_telefon, '') AS VerTelefon,
       ISNULL(b2.benu_email, '') AS VerEmail,
       rvwb_editdat AS Veroeffentlichungsdatum        
 FROM dbo.rvwp
 LEFT JOIN dbo.rvwb ON rvwb_mandant = rvwp_mandant AND rvwb_retourenart = rvwp_retourenart AND rvwb_retourennummer = rvwp_retourennummer
 LEFT JOIN dbo.agru ON agru_mandant = rvwp_mandant AND agru_key_agru = rvwp_key_agru
 LEFT JOIN dbo.reva ON reva_mandant = rvwp_mandant AND reva_reva = rvwp_reva
 LEFT JOIN dbo.aaus ON aaus_mandant = rvwp_mandant AND aaus_key_agru = agru_key_agru AND aaus_key_aaus = rvwp_key_aaus
 LEFT JOIN dbo.grps ON grps_mandant = agru_mandant AND grps_gg = agru_gg AND grps_pos_ref = rvwp_pos_ref
 LEFT JOIN dbo.fili ON fili_mandant = rvwp_mandant AND fili_key_fili = rvwp_key_fili
 LEFT JOIN dbo.lief ON lief_mandant = rvwp_mandant AND lief_key_lief = rvwp_key_lief
 LEFT JOIN dbo.mans ON mans_mandant = rvwp_mandant
 LEFT JOIN dbo.benu b1 ON b1.benu_userid = rvwp_editor
 LEFT JOIN dbo.benu b2 ON b2.benu_userid = rvwb_editor
 LEFT JOIN dbo.mwst m1 ON m1.mwst_mandant = rvwp_mandant 
                       AND m1.mwst_key_mwkz = agru_key_mwkz
                       AND m1.mwst_ab = (SELECT MAX(m2.mwst_ab)
                                         FROM dbo.mwst m2
                                         WHERE m2.mwst_mandant  = rvwp_mandant
                                           AND m2.mwst_key_mwkz = agru_key_mwkz
                                           AND m2.mwst_land     = mans_land
                                           AND m2.mwst_ab      <= ISNULL(rvwb_druckdatum, CONVERT(date,rvwp_anlagedatum)))
 LEFT JOIN dbo.tbst g ON g.tbst_mandant = rvwp_mandant AND g.tbst_key_tbst = rvwp_key_Grund AND g.tbst_kategorie = 'retouregruende'
 LEFT JOIN dbo.tbst w ON w.tbst_mandant  = rvwp_mandant AND w.tbst_key_tbst = rvwp_key_Wunsch AND w.tbst_kategorie = 'retourewuensche'
 LEFT JOIN dbo.tbst o ON o.tbst_mandant  = rvwp_mandant AND o.tbst_key_tbst = rvwp_key_wo AND o.tbst_kategorie = 'retourewo'
WHERE rvwp_mandant = @Mandant
<<PlatzhalterWhere>>
ORDER BY lief_lief, rvwp_anlagedatum, rvwp_retourennummer DESC";
    }


    /// <summary>
    /// Erstellt ein Datenobjekt an Hand der übergebenen Daten
    /// </summary>
    /// <param name="datensatz">Datensatz, der von der Datenbank geholt wurde</param>
    /// <returns>Gefülltes Datenobjekt</returns>
    public override RetourenBelegartikel ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      // Each property is read from the column whose alias matches its name via nameof, so renaming
      // a property means renaming the alias in _SqlSelectAlle too. Wareneingang is the exception
      // and reads WeDatum as a nullable date. Menge is requested as int and then converted to
      // decimal.
      var regel = new RetourenBelegartikel
      {
        KeyRvwp        = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.KeyRvwp)),
        KeyLief        = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.KeyLief)),
        LieferantenNr  = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.LieferantenNr)),
        LiefVerein     = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.LiefVerein)),
        LiefKurz       = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.LiefKurz)),
        RetourenKonditionen = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.RetourenKonditionen)),
        MitVertrauenslimit = _ErmittleWert<bool>(datensatz, nameof(RetourenBelegartikel.MitVertrauenslimit)),
        Vertrauenslimit    = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.Vertrauenslimit)),
        LiefAnsartRetoure  = _ErmittleWert<short>(datensatz, nameof(RetourenBelegartikel.LiefAnsartRetoure)),          
        Retourennummer        = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Retourennummer)),
        RetourenPosNr         = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.RetourenPosNr)),
        StatusLieferant       = _ErmittleWert<byte>(datensatz, nameof(RetourenBelegartikel.StatusLieferant)),
        LetzteAenderung       = _ErmittleWert<DateTime>(datensatz, nameof(RetourenBelegartikel.LetzteAenderung)),
        SteuerArt             = _ErmittleWert<short>(datensatz, nameof(RetourenBelegartikel.SteuerArt)),
        Menge          = (decimal)_ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.Menge)),
        EkNetto        = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.EkNetto)),
        EkBrutto       = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.EkBrutto)),
        Reparatur      = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.Reparatur)),
        Versandkosten  = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.Versandkosten)),
        Reklamationsgrund = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Reklamationsgrund)),
        Erledigungswunsch = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Erledigungswunsch)),
        Wo             = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Wo)),
        Sonstiges1     = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.Sonstiges1)),
        Sonstiges2     = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.Sonstiges2)),
        Wareneingang   = _ErmittleWert<DateTime?>(datensatz, "WeDatum"),
        ArtikelNr      = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.ArtikelNr)),
        KeyHerst       = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.KeyHerst)),
        AausLiAnr      = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausLiAnr)),
        AausLiefAusf   = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausLiefAusf)),
        AausAnrVerein  = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausAnrVerein)),
        AausVereAusf   = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausVereAusf)),
        AausHerstAnr   = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausHerstAnr)),
        AausHerstAusf  = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.AausHerstAusf)),
        Groesse        = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Groesse)),
        Modell         = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Modell)),
        MwstProzent    = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.MwstProzent)),
        VersandkostenMwstProzent = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.VersandkostenMwstProzent)),
        KostenMwstProzent        = _ErmittleWert<decimal>(datensatz, nameof(RetourenBelegartikel.KostenMwstProzent)),
        KeyFili = _ErmittleWert<int>(datensatz, nameof(RetourenBelegartikel.KeyFili)),
        Bemerkung           = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Bemerkung)),
        LetzterBearbeiter   = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.LetzterBearbeiter)),
        Lieferscheinnummer  = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Lieferscheinnummer)),
        Versandart          = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Versandart)),
        Veroeffentlicher    = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.Veroeffentlicher)),
        VerTelefon          = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.VerTelefon)),
        VerEmail            = _ErmittleWert<string>(datensatz, nameof(RetourenBelegartikel.VerEmail)),
        Veroeffentlichungsdatum = _ErmittleWert<DateTime>(datensatz, nameof(RetourenBelegartikel.Veroeffentlichungsdatum))     
      };

      // Supplier article number and variant are not set here; _AktualisiereDatenobjektAus below
      // derives them from the aaus fields read above.
      return regel;
    }


    /// <summary>
    /// Um die die Artikelnummer und -ausfuehrung für Lieferanten in die Restlichen Retourenpositionen
    /// richtig zu bestücken, muss eine zusätzliche Prüfung durchgeführt werden
    /// </summary>
    /// <param name="datensatz">Datensatz aus der Datenbank</param>
    /// <param name="element">Der befüllte <see cref="RetourenBelegartikel"/>-Datensatz (weitere Bearbeitung möglich)</param>
    /// <returns>Der befüllte <see cref="RetourenBelegartikel"/>-Datensatz</returns>
    protected override RetourenBelegartikel _AktualisiereDatenobjektAus(IDataRecord datensatz, RetourenBelegartikel element)
    {
      // Both results are reset to empty first, so that when no candidate column holds text they
      // end up as empty strings instead of keeping whatever the element carried before.
      element.LieferantenArtikelnummer    = string.Empty;
      element.LieferantenArtikelAusfuerung = string.Empty;

      // Only the presence of a LiefVerein value matters; IsNullOrEmpty lets a whitespace-only
      // value count, whereas the candidate values below are rejected when they hold only
      // whitespace.
      var hatLieferantEinenVerein = !string.IsNullOrEmpty(element.LiefVerein);
      // The three blocks run in rising priority, and each later match overwrites an earlier one:
      // the supplier's own number beats the manufacturer number, which beats the union number.
      // Number and variant are decided separately, so they can come from different sources.
      if (hatLieferantEinenVerein && !string.IsNullOrWhiteSpace(element.AausAnrVerein))
      {
        element.LieferantenArtikelnummer = element.AausAnrVerein;
      }
      if (hatLieferantEinenVerein && !string.IsNullOrWhiteSpace(element.AausVereAusf))
      {
        element.LieferantenArtikelAusfuerung = element.AausVereAusf;
      }

      // Manufacturer values apply only when the position's supplier is the article's manufacturer,
      // compared by key. Example: LiefVerein set, AausAnrVerein V1, KeyLief = KeyHerst = 5,
      // AausHerstAnr H1 and a blank AausLiAnr give H1.
      if (element.KeyLief == element.KeyHerst && !string.IsNullOrWhiteSpace(element.AausHerstAnr))
      {
        element.LieferantenArtikelnummer = element.AausHerstAnr;
      }
      if (element.KeyLief == element.KeyHerst && !string.IsNullOrWhiteSpace(element.AausHerstAusf))
      {
        element.LieferantenArtikelAusfuerung = element.AausHerstAusf;
      }

      // Highest priority with no further condition: a non-blank supplier number always wins, so in
      // the example above an AausLiAnr of L1 would replace H1.
      if (!string.IsNullOrWhiteSpace(element.AausLiAnr))
      {
        element.LieferantenArtikelnummer = element.AausLiAnr;
      }
      // The variant follows the same rule on its own, so with AausLiAnr set but AausLiefAusf
      // blank, the variant can still come from the manufacturer or union column.
      if (!string.IsNullOrWhiteSpace(element.AausLiefAusf))
      {
        element.LieferantenArtikelAusfuerung = element.AausLiefAusf;
      }

      // Returns the same instance it was given, changed in place.
      return element;
    }
  }
}
