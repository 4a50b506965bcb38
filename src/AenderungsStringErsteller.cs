/*
 * Turns a list of property changes for one article key and execution key into parameterised UPDATE
 * statements for the bkor and bpag tables, plus a text memo. It exposes them through properties
 * that the caller reads after ErstelleStatementsFuer. Bkor changes are split by IstAgruFeld: those
 * fields go into one statement keyed by mandant and article key, and the others into one that also
 * matches the execution key. Field names are written into the SQL text, while the new values
 * travel in a separate parameter dictionary for each statement. Each call first resets all
 * outputs, so nothing carries over from the previous change list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.GlobaleDefinitionen;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  public class AenderungsStringErsteller : IAenderungsStringErsteller
  {
    /// <summary>
    /// &lt;&lt;Platzhalter&gt;&gt; is replaced by the generated SET list; the WHERE parameters are
    /// added to the matching dictionary after the SET values.
    /// </summary>
    private const string _UpdateStatementAusfuehrung = "Update dbo.bkor SET <<Platzhalter>> WHERE bkor_mandant = @Mandant AND bkor_key_agru = @KeyAgru AND bkor_key_aaus = @KeyAaus";
    private const string _UpdateStatementArtikel = "Update dbo.bkor SET <<Platzhalter>> WHERE bkor_mandant = @Mandant AND bkor_key_agru = @KeyAgru";
    private const string _UpdateStatementBpag = "Update dbo.bpag SET <<Platzhalter>>, bpag_Editdat = GETDATE() WHERE bpag_mandant = @Mandant AND bpag_key_agru = @KeyAgru AND bpag_key_aaus = @KeyAaus";

    private ServerParameter _Parameter;

    #region Implementierung der Properties des Interfaces IAenderungsStringErsteller

    public string BkorMemo { get; set; }
    public string StatementBkorUpdateFuerArtikel { get; set; }
    public string StatementBkorUpdateFuerAusfuehrung { get; set; }
    public string StatementBpagUpdate { get; set; }

    public Dictionary<string, object> ParameterBkorUpdateFuerArtikel { get; set; }
    public Dictionary<string, object> ParameterBkorUpdateFuerAusfuehrung { get; set; }
    public Dictionary<string, object> ParameterBpagUpdate { get; set; }

    #endregion

    #region Implementierung der Methoden des Interfaces IAenderungsStringErsteller
    public void ErstelleStatementsFuer(ServerParameter parameter, int keyAgru, byte keyAaus, IList<Aenderung> aenderungen, bool rueckwirkend)
    {
      // Invalid input returns after the reset, with no statements and no memo.
      _Initialisiere(parameter);
      if (!_SindDieDatenGueltig(keyAgru, keyAaus, aenderungen)) return;
      _SetzeWerteFuerAusfuehrung(keyAgru, keyAaus, aenderungen);
      _SetzeWerteFuerArtikel(keyAgru, aenderungen);
      _SetzeWerteFuerBpag(keyAgru, keyAaus, aenderungen);
      _SetzeBkorMemo(aenderungen, rueckwirkend);
    }
    #endregion

    private bool _SindDieDatenGueltig(int keyAgru, byte keyAaus, IList<Aenderung> aenderungen)
    {
      // keyAaus is a byte, so > 0 only excludes 0; a null or empty list is rejected before any
      // LINQ call dereferences it.
      return keyAgru > 0 && keyAaus > 0 && aenderungen != null && aenderungen.Count > 0;
    }

    private void _Initialisiere(ServerParameter parameter)
    {
      _Parameter = parameter;
      ParameterBkorUpdateFuerArtikel = new Dictionary<string, object>();
      ParameterBkorUpdateFuerAusfuehrung = new Dictionary<string, object>();
      ParameterBpagUpdate = new Dictionary<string, object>();
      StatementBkorUpdateFuerArtikel = string.Empty;
      StatementBkorUpdateFuerAusfuehrung = string.Empty;
      StatementBpagUpdate = string.Empty;
      // Stays null when validation fails; a valid call always sets it, to an empty string if no
      // USatz has content.
      BkorMemo = null;
    }

    private void _SetzeWerteFuerBpag(int keyAgru, byte keyAaus, IList<Aenderung> aenderungen)
    {
      // Numbering restarts at 1 in each statement, because every statement has its own dictionary.
      if (aenderungen.All(a => a.Bpag == null))
        return;

      var platzhalter = string.Empty;
      var parameterNummer = 1;

      // Example: two changes with Bpag fields A and B give "A = @Parameter1, B = @Parameter2, ",
      // which is trimmed to "A = @Parameter1, B = @Parameter2" before it replaces the placeholder;
      // @Mandant, @KeyAgru and @KeyAaus are added afterwards.
      foreach (var aenderung in aenderungen.Where(a => a.Bpag != null))
        platzhalter += _ErstelleUpdateStatent(parameterNummer++, aenderung.Bpag, ParameterBpagUpdate);

      StatementBpagUpdate = _UpdateStatementBpag.Replace("<<Platzhalter>>", _EntferneDasLetzteKomma(platzhalter));
      _FuegeArtikelSchlusselZurParamterListeHinzu(ParameterBpagUpdate, keyAgru, keyAaus);
    }

    private void _SetzeBkorMemo(IList<Aenderung> aenderungen, bool rueckwirkend)
    {
      var kontrolle = string.Empty;

      foreach (var aenderung in aenderungen)
      {
        // For each change, the Bkor, Artikel and Attribut entries are appended in that order; null
        // entries, or entries with an empty Inhalt, add nothing.
        kontrolle += _ErstelleEintrag(aenderung.Bkor, rueckwirkend);
        kontrolle += _ErstelleEintrag(aenderung.Artikel, rueckwirkend);
        kontrolle += _ErstelleEintrag(aenderung.Attribut, rueckwirkend);
      }

      BkorMemo = kontrolle;
    }

    private string _ErstelleEintrag(USatz uSatz, bool rueckwirkend)
    {
      if (uSatz == null || string.IsNullOrEmpty(uSatz.Inhalt))
        return string.Empty;

      // Inhalt "X" becomes "X1.\r\n" when retroactive and "X2.\r\n" otherwise.
      return uSatz.Inhalt + (rueckwirkend ? "1.\r\n" : "2.\r\n");
    }

    private void _SetzeWerteFuerArtikel(int keyAgru, IList<Aenderung> aenderungen)
    {
      if (!aenderungen.Any(a => a.Bkor != null && a.Bkor.IstAgruFeld))
        return;

      var platzhalter = string.Empty;
      var parameterNummer = 1;

      foreach (var aenderung in aenderungen.Where(a => a.Bkor != null && a.Bkor.IstAgruFeld))
        platzhalter += _ErstelleUpdateStatent(parameterNummer++, aenderung.Bkor, ParameterBkorUpdateFuerArtikel);

      StatementBkorUpdateFuerArtikel = _UpdateStatementArtikel.Replace("<<Platzhalter>>", _EntferneDasLetzteKomma(platzhalter));
      // This statement has no execution key in its WHERE clause, so only @Mandant and @KeyAgru are
      // added, and the shared helper is not used.
      ParameterBkorUpdateFuerArtikel.Add("@Mandant", _Parameter.Mandant);
      ParameterBkorUpdateFuerArtikel.Add("@KeyAgru", keyAgru);
    }

    private void _SetzeWerteFuerAusfuehrung(int keyAgru, byte keyAaus, IEnumerable<Aenderung> aenderungen)
    {
      if (!aenderungen.Any(a => a.Bkor != null && !a.Bkor.IstAgruFeld))
        return;

      var platzhalter = string.Empty;
      var parameterNummer = 1;

      foreach (var aenderung in aenderungen.Where(a => a.Bkor != null && !a.Bkor.IstAgruFeld))
        platzhalter += _ErstelleUpdateStatent(parameterNummer++, aenderung.Bkor, ParameterBkorUpdateFuerAusfuehrung);

      StatementBkorUpdateFuerAusfuehrung = _UpdateStatementAusfuehrung.Replace("<<Platzhalter>>", _EntferneDasLetzteKomma(platzhalter));
      _FuegeArtikelSchlusselZurParamterListeHinzu(ParameterBkorUpdateFuerAusfuehrung, keyAgru, keyAaus);
    }

    private string _ErstelleUpdateStatent(int parameternummer, USatz uSatz, Dictionary<string, object> parameterListe)
    {
      var abfrage = string.Empty;
      var parameterName = "@Parameter" + parameternummer;

      // Feldname goes into the SQL text as it stands; only NeuerWert is passed as a parameter.
      // Dictionary.Add throws on a repeated name, which cannot occur while the number rises within
      // one dictionary.
      abfrage += uSatz.Feldname + " = " + parameterName + ", ";
      parameterListe.Add(parameterName, uSatz.NeuerWert);

      return abfrage;
    }

    private void _FuegeArtikelSchlusselZurParamterListeHinzu(Dictionary<string, object> parameterListe, int keyAgru, byte keyAaus)
    {
      parameterListe.Add("@Mandant", _Parameter.Mandant);
      parameterListe.Add("@KeyAgru", keyAgru);
      parameterListe.Add("@KeyAaus", keyAaus);
    }

    private string _EntferneDasLetzteKomma(string statement)
    {
      // Every fragment ends with ", ", so a non-empty list always ends with one; an empty string
      // is returned unchanged.
      if (!string.IsNullOrEmpty(statement) && statement.Length > 1 && statement.EndsWith(", "))
        return statement.Substring(0, statement.Length - 2);

      return statement;
    }
  }
}
