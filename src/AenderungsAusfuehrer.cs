/*
 * Applies a list of property changes for one article key and execution key to the database, and
 * collects any problems in a FehlerObjekt. Aendere resets the error object and stores its
 * arguments in fields, which the private steps then read. The steps run in this order: the string
 * builder composes the SQL statements, parameters and memo; the USatz builder writes a change
 * record from that memo; the Bpag update runs; then the Bkor step runs either the direct Bkor
 * updates or the two stored-procedure executors. Each step after the first returns early once an
 * error is recorded, so one failure stops the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElvoNex.GlobaleDefinitionen;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  public class AenderungsAusfuehrer : IAenderungsAusfuehrer
  {
    private readonly IAenderungsStringErsteller _AenderungsStringErsteller;
    private readonly IArtikelUSatzErsteller _ArtikelUSatzErsteller;
    private readonly IAbfragenAusfuehrer _AbfragenAusfuehrer;
    private readonly ISpAusfuehrer<ElvoNex.Datenzugriff.Eigenschaftsaenderung.IBuchungsparameterUpdateBkorBestand, ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsergebnisUpdateBkorBestand> _AusfuehrerSwrUpdateBkorBestand;
    private readonly ISpAusfuehrer<ElvoNex.Datenzugriff.Eigenschaftsaenderung.IBuchungsparameterUpdateBkorDispo, ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsergebnisUpdateBkorDispo> _AusfuehrerSwrUpdateBkorDispo;

    private FehlerObjekt _Fehler;
    private ServerParameter _ServerParameter;
    private int _KeyAgru;
    private byte _KeyAaus;
    private IList<Aenderung> _Aenderungen;
    private AenderungsInfo _Info;

    /// <summary>
    /// The parameterless constructor wires in the concrete collaborators; the other constructor
    /// lets callers supply other implementations of the same interfaces.
    /// </summary>
    public AenderungsAusfuehrer() :
      this(new AenderungsStringErsteller(), new ArtikelUSatzErsteller(), new AbfragenAusfuehrer(),
        new ElvoNex.Datenzugriff.Eigenschaftsaenderung.AusfuehrerSwrUpdateBkorBestand(),
        new ElvoNex.Datenzugriff.Eigenschaftsaenderung.AusfuehrerSwrUpdateBkorDispo())
    { }


    public AenderungsAusfuehrer(IAenderungsStringErsteller aenderungsStringErsteller, IArtikelUSatzErsteller artikelUSatzErsteller,
      IAbfragenAusfuehrer abfragenAusfuehrer,
      ISpAusfuehrer<ElvoNex.Datenzugriff.Eigenschaftsaenderung.IBuchungsparameterUpdateBkorBestand, ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsergebnisUpdateBkorBestand> ausfuehrerSwrUpdateBkorBestand,
      ISpAusfuehrer<ElvoNex.Datenzugriff.Eigenschaftsaenderung.IBuchungsparameterUpdateBkorDispo, ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsergebnisUpdateBkorDispo> ausfuehrerSwrUpdateBkorDispo)
    {
      _AenderungsStringErsteller = aenderungsStringErsteller;
      _ArtikelUSatzErsteller = artikelUSatzErsteller;
      _AbfragenAusfuehrer = abfragenAusfuehrer;
      _AusfuehrerSwrUpdateBkorBestand = ausfuehrerSwrUpdateBkorBestand;
      _AusfuehrerSwrUpdateBkorDispo = ausfuehrerSwrUpdateBkorDispo;
    }

    #region Implementierung der Methoden des Interfaces IAenderungsAusfuehrer

    /// <summary>
    /// Hands the database access to every collaborator that runs SQL or stored procedures; the
    /// string builder only composes text and gets none.
    /// </summary>
    public void Initialisiere(IDbZugriff dbZugriff)
    {
      _ArtikelUSatzErsteller.Initialisiere(dbZugriff);
      _AbfragenAusfuehrer.Initialisiere(dbZugriff);
      _AusfuehrerSwrUpdateBkorBestand.InitialisiereAusfuehrer(dbZugriff);
      _AusfuehrerSwrUpdateBkorDispo.InitialisiereAusfuehrer(dbZugriff);
    }

    /// <summary>
    /// Returns the error object created for this call. When it is empty, every attempted step
    /// succeeded, though a step may also have been skipped because it had nothing to change, such
    /// as when there is no Bpag statement.
    /// </summary>
    public FehlerObjekt Aendere(ServerParameter parameter, int keyAgru, byte keyAaus, IList<Aenderung> aenderungen, AenderungsInfo info)
    {
      _InitialisiereDenAenderungsAusfuehrer();
      _SpeichereParameter(parameter, keyAgru, keyAaus, aenderungen, info);
      _FuehreAktualisierungDurch();

      return _Fehler;
    }
    #endregion

    /// <summary>
    /// A fresh error object for each call keeps errors from an earlier change from tripping the
    /// HatFehler checks of this one.
    /// </summary>
    private void _InitialisiereDenAenderungsAusfuehrer()
    {
      _Fehler = new FehlerObjekt();
    }

    private void _SpeichereParameter(ServerParameter parameter, int keyAgru, byte keyAaus, IList<Aenderung> aenderungen, AenderungsInfo info)
    {
      _ServerParameter = parameter;
      _KeyAgru = keyAgru;
      _KeyAaus = keyAaus;
      _Aenderungen = aenderungen;
      _Info = info;
    }

    private void _FuehreAktualisierungDurch()
    {
      // Must run first: the later steps read the statements, parameters and memo that this call
      // leaves on the string builder. If the keys or the change list fail validation, the builder
      // has no memo and the change record throws.
      _ErmittleStatementsUndParameter();
      _ErstelleUSatz();
      _AktualisiereBpag();
      _AktualisiereBkor();
    }

    private void _ErmittleStatementsUndParameter()
    {
      _AenderungsStringErsteller.ErstelleStatementsFuer(_ServerParameter, _KeyAgru, _KeyAaus, _Aenderungen, _Info.Rueckwirkend);
    }

    private void _ErstelleUSatz()
    {
      // Errors from writing the change record are merged in first, so a failure here makes the
      // Bpag and Bkor steps return without touching the tables.
      _Fehler.AddRange(_ArtikelUSatzErsteller.ErstelleUSatzFuer(_ServerParameter, _KeyAgru, _KeyAaus, _AenderungsStringErsteller.BkorMemo));
    }

    private void _AktualisiereBpag()
    {
      // Skipped when an earlier step failed, or when no change targets Bpag, in which case the
      // builder leaves the statement empty.
      if (_Fehler.HatFehler() || string.IsNullOrWhiteSpace(_AenderungsStringErsteller.StatementBpagUpdate))
        return;

      try
      {
        _AbfragenAusfuehrer.FuehreStatementAus(_ServerParameter, _AenderungsStringErsteller.StatementBpagUpdate, _AenderungsStringErsteller.ParameterBpagUpdate, CommandType.Text);
      }
      catch (Exception)
      {
        // The exception itself is dropped; the error records the article key and the memo of the
        // change that failed.
        _Fehler.Add(string.Format("Probleme beim Update der Tabelle Bpag für ArtikelKey: {0} mit Änderung: {1}", _KeyAgru, _AenderungsStringErsteller.BkorMemo), null);
      }
    }

    private void _AktualisiereBkor()
    {
      if (_Fehler.HatFehler())
        return;

      // Retroactive changes rewrite the existing Bkor rows directly. Non-retroactive changes go
      // only through the stored procedures, which then get BestandAktualisieren and
      // DispoAktualisieren set to true.
      if (_Info.Rueckwirkend)
        _FuehreBkorUpdatesDurch();
      else
        _FuehreAenderungsSpsAus();
    }

    private void _FuehreBkorUpdatesDurch()
    {
      try
      {
        _AktualisiereDenArtikelInBkor();
        _AktualisiereDieAusfuehrungInBkor();

        // After a retroactive update, the procedures run only when Etiketten or Karteikarten is
        // set, and then with BestandAktualisieren and DispoAktualisieren false. Example:
        // Rueckwirkend true with both flags false runs the two UPDATE statements and no procedure
        // call.
        if (_Info.Etiketten || _Info.Karteikarten)
          _FuehreAenderungsSpsAus();
      }
      catch (Exception)
      {
        // Any exception from either UPDATE or from the procedure calls becomes this one error; a
        // statement that already ran before the failure is not undone here.
        _Fehler.Add(string.Format("Probleme beim Update der Tabelle Bkor für ArtikelKey: {0} mit Änderung: {1}", _KeyAgru, _AenderungsStringErsteller.BkorMemo), null);
      }
    }

    private void _AktualisiereDenArtikelInBkor()
    {
      // An empty statement means no change targets an IstAgruFeld column of Bkor.
      if (string.IsNullOrWhiteSpace(_AenderungsStringErsteller.StatementBkorUpdateFuerArtikel))
        return;

      _AbfragenAusfuehrer.FuehreStatementAus(_ServerParameter, _AenderungsStringErsteller.StatementBkorUpdateFuerArtikel, _AenderungsStringErsteller.ParameterBkorUpdateFuerArtikel, CommandType.Text);
    }

    private void _AktualisiereDieAusfuehrungInBkor()
    {
      // An empty statement means no Bkor change targets a column that is not an IstAgruFeld.
      if(string.IsNullOrWhiteSpace(_AenderungsStringErsteller.StatementBkorUpdateFuerAusfuehrung))
        return;

      _AbfragenAusfuehrer.FuehreStatementAus(_ServerParameter, _AenderungsStringErsteller.StatementBkorUpdateFuerAusfuehrung, _AenderungsStringErsteller.ParameterBkorUpdateFuerAusfuehrung, CommandType.Text);
    }

    private void _FuehreAenderungsSpsAus()
    {
      // Changes that touch only Bpag, or only carry memo content, leave both Bkor statements
      // empty, and then neither procedure runs.
      if(string.IsNullOrWhiteSpace(_AenderungsStringErsteller.StatementBkorUpdateFuerArtikel) && string.IsNullOrWhiteSpace(_AenderungsStringErsteller.StatementBkorUpdateFuerAusfuehrung))
        return;

      _AktualsiereBestandBuchungenInBkor();
      _AktualisiereDispoBuchungenInBkor();
    }

    private void _AktualsiereBestandBuchungenInBkor()
    {
      // Checked again here so that an error from writing the change record, or from an earlier
      // step, prevents the procedure call.
      if (_Fehler.HatFehler())
        return;

      var ergebnis = _AusfuehrerSwrUpdateBkorBestand.Execute(_ServerParameter, _BuchungsparameterUpdateBkorBestand());
      _Fehler.AddRange(ergebnis.Buchungsfehler);
    }

    private ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsparameterUpdateBkorBestand _BuchungsparameterUpdateBkorBestand()
    {
      return new ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsparameterUpdateBkorBestand
      {
        BestandAktualisieren = !_Info.Rueckwirkend,
        Etiketten = _Info.Etiketten,
        Karteikarte = _Info.Karteikarten,
        KeyAgru = _KeyAgru,
        KeyAaus = _BelegeDieAusfuehrungVorSodassAlleAusfuehrungenBeruecksichtigWerden()
      };
    }

    private void _AktualisiereDispoBuchungenInBkor()
    {
      // Checked again so that errors merged from the Bestand procedure stop the Dispo procedure.
      if (_Fehler.HatFehler())
        return;

      var ergebnis = _AusfuehrerSwrUpdateBkorDispo.Execute(_ServerParameter, _BuchungsparameterUpdateBkorDispo());
      _Fehler.AddRange(ergebnis.Buchungsfehler);
    }

    private ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsparameterUpdateBkorDispo _BuchungsparameterUpdateBkorDispo()
    {
      return new ElvoNex.Datenzugriff.Eigenschaftsaenderung.BuchungsparameterUpdateBkorDispo
      {
        DispoAktualisieren = !_Info.Rueckwirkend,
        Etiketten = _Info.Etiketten,
        Karteikarte = _Info.Karteikarten,
        KeyAgru = _KeyAgru,
        KeyAaus = _BelegeDieAusfuehrungVorSodassAlleAusfuehrungenBeruecksichtigWerden()
      };
    }

    /// <summary>
    /// Always returns 0, so both procedure parameter sets get KeyAaus 0 instead of the execution
    /// key passed to Aendere.
    /// </summary>
    private byte _BelegeDieAusfuehrungVorSodassAlleAusfuehrungenBeruecksichtigWerden()
    {
      return 0;
    }
  }
}
