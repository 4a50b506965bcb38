using System.Data;
using System.Linq;
using ElvoNex.Backend.Basis;
using ElvoNex.Resourcen;
using ElvoNex.Tools;
using ElvoNex.Tools.Extensions;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  /// <summary>
  /// Klasse zum Erstellen von universellen <see cref="T:GlobaleDefinitionen.RetourenBelegkopf"/>-Instanzen
  /// </summary>
  public class RetourenBelegkopfMapper : DatenMapper<RetourenBelegkopf>, IRetourenBelegkopfMapper
  {
    /// <summary>
    /// <see cref="ILiefMapper"/>-Implementation
    /// </summary>
    private readonly ILiefMapper _LiefMapper;

    /// <summary>
    /// <see cref="IAdreMapper"/>-Implementation
    /// </summary>
    private readonly IAdreMapper _AdreMapper;

    /// <summary>
    /// <see cref="IVereMapper"/>-Implementation
    /// </summary>
    private readonly IVereMapper _VereMapper;

    private string _SqlSelectLieferantenNachAnschriftart;

    /// <summary>
    /// Parameterloser Konstrukter
    /// </summary>
    public RetourenBelegkopfMapper() : this(new LiefMapper(), new AdreMapper(), new VereMapper())
    {
    }

    /// <summary>
    /// Konstrukter zum Jobobjekt-gesteuerten Erstellung von Implementationen
    /// </summary>
    public RetourenBelegkopfMapper(ILiefMapper liefMapper, IAdreMapper adreMapper, IVereMapper vereMapper)
    {
      _LiefMapper = liefMapper;
      _AdreMapper = adreMapper;
      _VereMapper = vereMapper;

      // The sub-mappers share this mapper's Abfragen, so their parameters and reads go through the
      // same query helper.
      _VereMapper.Abfragen = Abfragen;
      _AdreMapper.Abfragen = Abfragen;
      _LiefMapper.Abfragen = Abfragen;
    }

    /// <summary>
    /// Erstellt die SQL-Statements, die an Hand der Objekteigenschaften erstellt werden konnten
    /// </summary>
    protected override void _DefiniereGenerierteSqlStatements()
    {
      // The address join takes the requested address type if the supplier has one, and otherwise
      // type 1. For example, @AnsArt 3 with no type 3 address falls back to type 1. The vere join
      // is outer, so suppliers without an association still return a row.
      _SqlSelectLieferantenNachAnschriftart =
        @"
SELECT * 
  FROM dbo.lief
  LEFT JOIN dbo.adre
    ON adre_mandant = lief_mandant
   AND adre_key_adre = lief_key_lief
   AND adre_typ = 1
   AND adre_ansart = CASE WHEN EXISTS (SELECT x.adre_mandant FROM adre x WHERE x.adre_mandant = lief_mandant AND x.adre_typ = 1 AND x.adre_key_adre = lief_key_lief AND adre_ansart = @AnsArt) 
					 THEN @AnsArt 
					 ELSE 1 
					 END
 LEFT OUTER JOIN dbo.vere 
    ON vere_mandant = lief_mandant
   AND vere_key_lief = lief_key_lief
 WHERE lief_mandant = @Mandant
   AND lief_key_lief = @KeyLief";
    }

    /// <summary>
    /// Holt die mit dem <paramref name="keyLief"/> übrgebenen Lieferanten-Daten aus der Datenbank.
    /// </summary>
    /// <param name="serverParameter">Parameterliste für die Datenbankverbindung</param>
    /// <param name="keyLief">Eindeutiger Schlüssel eines Lieferanten der geholt werden soll</param>
    /// <param name="anschriftart">Art der Lieferantenanschrift die geholt werden soll. So kann optional eine bestimmte Kontaktperson ausgewählt werden.</param>
    /// <returns>Geholte <see cref="RetourenBelegkopf"/>-Instanz oder <code>null</code></returns>
    public RetourenBelegkopf HoleLieferantenNachAnschriftart(ServerParameter serverParameter, int keyLief, short anschriftart)
    {
      var parameterListe = _ErzeugeDataParameter(serverParameter, keyLief, anschriftart);
      // Returns null when the tenant has no such supplier. If several rows match, only the first
      // one is used.
      return _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlSelectLieferantenNachAnschriftart).FirstOrDefault();
    }

    /// <summary>
    /// Diese Methode baut die Parameterliste auf, die bei der Datenbankabfrage verwendet werden soll.
    /// </summary>
    /// <param name="serverParameter">Datenbankparameter</param>
    /// <param name="keyLief">Zu suchender Lieferantenschlüssel</param>
    /// <param name="anschriftart">Zu suchende Anschriftart</param>
    /// <returns>Zusammengesetzte Parameterliste für den Datenbankzugriff</returns>
    private IDataParameter[] _ErzeugeDataParameter(ServerParameter serverParameter, int keyLief, short anschriftart)
    {
      // The parameter names must match those in _SqlSelectLieferantenNachAnschriftart.
      return new[]
      {
        Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
        Abfragen.ErzeugeParameter("@KeyLief", keyLief),
        Abfragen.ErzeugeParameter("@AnsArt", anschriftart),
      };
    }

    /// <summary>
    /// Erstellt ein Datenobjekt an Hand der übergebenen Daten
    /// </summary>
    /// <param name="datensatz">Datensatz, der von der Datenbank geholt wurde</param>
    /// <returns>Gefülltes Datenobjekt</returns>
    public override RetourenBelegkopf ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      var retBelKopf                 = _WandleDaten(datensatz);
      // A non-empty vere_verein marks the supplier as an association. NULL and '' both mean it is
      // not one.
      retBelKopf.LieferantIstVereinigung = !string.IsNullOrEmpty(retBelKopf.Vere.vere_verein);

      return retBelKopf;
    }

    /// <summary>
    /// All three objects are read from the same record, so the select must contain the lief, adre
    /// and vere columns under their own names.
    /// </summary>
    protected virtual RetourenBelegkopf _WandleDaten(IDataRecord datensatz)
    {
      var retBelKopf = new RetourenBelegkopf();
      retBelKopf.Lief = _ErzeugeLiefObjektAus(datensatz);
      retBelKopf.Adre = _ErzeugeAdreObjektAus(datensatz);
      retBelKopf.Vere = _ErzeugeVereObjektAus(datensatz);

      return retBelKopf;
    }

    /// <summary>
    /// Erzeugt ein <see cref="Adre"/>-Objekt
    /// </summary>
    /// <param name="datensatz">Datensatz aus der Datenbank</param>
    /// <returns>Gefülltes <see cref="Adre"/>-Objekt</returns>
    private Adre _ErzeugeAdreObjektAus(IDataRecord datensatz)
    {
      // The cast requires the concrete AdreMapper. Any other IAdreMapper implementation throws
      // InvalidCastException here.
      var adre = ((AdreMapper)_AdreMapper).ErzeugeDatenObjektAus(datensatz);
      return adre;
    }

    /// <summary>
    /// Erzeugt ein <see cref="Lief"/>-Objekt
    /// </summary>
    /// <param name="datensatz">Datensatz aus der Datenbank</param>
    /// <returns>Gefülltes <see cref="Lief"/>-Objekt</returns>
    private Lief _ErzeugeLiefObjektAus(IDataRecord datensatz)
    {
      // Requires the concrete LiefMapper, or the cast throws.
      var lief = ((LiefMapper)_LiefMapper).ErzeugeDatenObjektAus(datensatz);
      return lief;
    }

    /// <summary>
    /// Erzeugt ein <see cref="Vere"/>-Objekt
    /// </summary>
    /// <param name="datensatz">Datensatz aus der Datenbank</param>
    /// <returns>Gefülltes <see cref="Vere"/>-Objekt</returns>
    private Vere _ErzeugeVereObjektAus(IDataRecord datensatz)
    {
      // Requires the concrete VereMapper, or the cast throws.
      var vere = ((VereMapper)_VereMapper).ErzeugeDatenObjektAus(datensatz);
      return vere;
    }
  }
}
